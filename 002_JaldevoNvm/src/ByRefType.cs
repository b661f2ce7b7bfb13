    /// <summary>
    /// Wraps an element type and reports IsByRef. Its Name is the element's name plus a ho.gsd
    /// piece.
    /// </summary>
    internal sealed class ByRefType : TypeWrapper
    {
        public override gv Kind => gv.ptr;

        public override bool IsByRef => true;

        public ByRefType(TypeNode type) : base(type)
        {
        }

        public override string Name => base.Name + ho.gsd("*", 61320);
    }
