    /// <summary>
    /// A type symbol with an element type, lists of required and optional modifiers, and a flags
    /// value of type hj. IsPinned and IsCustom each read or set one bit of flags and leave the
    /// other bits alone.
    /// </summary>
    internal class ModifiedType : TypeSymbol
    {
        public hj flags;
        public TypeNode[] requiredModifiers;
        public TypeNode[] optionalModifiers;
        public TypeNode elementType;

        public bool IsPinned
        {
            get
            {
                return (this.flags & hj.generic) == hj.generic;
            }

            set
            {
                // Setting true ORs hj.generic into flags, and setting false masks it out with AND
                // NOT. Any other bits in flags are kept.
                if (value)
                {
                    this.flags |= hj.generic;
                }
                else
                {
                    this.flags &= ~hj.generic;
                }
            }
        }

        public bool IsCustom
        {
            get
            {
                return (this.flags & hj.virt) == hj.virt;
            }

            set
            {
                // This is the same pattern as IsPinned, applied to the hj.virt bit.
                if (value)
                {
                    this.flags |= hj.virt;
                }
                else
                {
                    this.flags &= ~hj.virt;
                }
            }
        }

        public ModifiedType(string name) : base(name)
        {
        }
    }
