    /// <summary>
    /// Wraps a generic type whose arguments are held in genericArgs. Name adds an argument text,
    /// built once by the base JoinGenericArguments and then cached.
    /// </summary>
    internal sealed class GenericInstanceType : TypeWrapper
    {
        private string argumentsText;
        /// <summary>
        /// This is public and assigned after construction, so it must be filled before Name is
        /// first read; the cached text is not rebuilt later.
        /// </summary>
        public TypeNode[] genericArgs;

        public override gv Kind => gv.method_sig;

        public override bool IsGeneric => true;

        public bool HasArgs => this.genericArgs != null && this.genericArgs.Length != 0;

        public GenericInstanceType(TypeNode element) : base(element)
        {
        }

        public override string Name => base.Name + this.GetArgumentsText();

        private string GetArgumentsText()
        {
            if (this.argumentsText == null)
            {
                // A null or empty genericArgs gives an empty string, so Name is then just the
                // element's name.
                this.argumentsText = this.HasArgs ? this.JoinGenericArguments(this.genericArgs) : "";
            }

            return this.argumentsText;
        }
    }
