/*
 * The base for types built over an element type. Name and NameInfo both come from Element, so
 * setting NameInfo on a wrapper writes it to the element. Unlike the base class, DisplayName is
 * recomputed on every read.
 */
using System.Diagnostics;

    internal abstract class TypeWrapper : TypeNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TypeNode element;

        public TypeNode Element { get => this.element; set => this.element = value; }

        /// <summary>
        /// A null Element makes Name and NameInfo null. Setting NameInfo, however, requires a
        /// non-null Element.
        /// </summary>
        public override string Name => this.Element?.Name;

        public override bool IsWrapper => true;

        public override string DisplayName => this.NameInfo == null ? this.Name : this.Name + ho.gsd("<=>", 58387) + this.NameInfo.Name;

        public override TypeName NameInfo { get => this.Element?.NameInfo; set => this.Element.NameInfo = value; }

        internal TypeWrapper(TypeNode element)
        {
            this.Element = element;
        }
    }
