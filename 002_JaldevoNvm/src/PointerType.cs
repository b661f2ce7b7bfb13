    /// <summary>
    /// Wraps an element type and reports IsPointer. Its Name is the element's name plus a ho.gsd
    /// piece.
    /// </summary>
    internal sealed class PointerType : TypeWrapper
    {
        public PointerType(TypeNode type) : base(type)
        {
        }

        public override gv Kind => gv.byref;

        public override bool IsPointer => true;

        public override string Name => base.Name + ho.gsd("&", 60415);
    }
