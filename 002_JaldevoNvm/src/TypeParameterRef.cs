/*
 * An unnamed type node that refers to a generic parameter by position. Its Name stays the empty
 * string set by the parameterless TypeSymbol constructor, and IsGenericParameter reports true.
 */
using System;
using System.Diagnostics;

    internal class TypeParameterRef : TypeNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int index;

        public int Index { get => this.index; set => this.index = value; }

        public TypeParameterRef(int index)
        {
            this.Index = index;
        }

        public override bool IsGenericParameter => true;
    }
