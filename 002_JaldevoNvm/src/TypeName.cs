    /// <summary>
    /// An immutable holder for a single name string, set once by the constructor.
    /// </summary>
    internal class TypeName
    {
        string name;
        public string Name => this.name;
        public TypeName(string name)
        {
            this.name = name;
        }
    }
