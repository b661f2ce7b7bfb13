/*
 * The root of the type model. It holds a name, a parent TypeNode and a 32-bit token; the top 8
 * bits of the token give a table kind and the low 24 bits give a row index.
 */
using System;
using System.Diagnostics;

    internal class TypeSymbol
    {
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int32 token;

        public TypeNode parent;

        public Int32 Token { get => this.token; set => this.token = value; }
        /// <summary>
        /// Example: token 0x02000005 gives TableKind 2 and RowIndex 5. The shift is arithmetic, so
        /// a token with its high bit set gives a negative TableKind.
        /// </summary>
        public Int32 TableKind => this.Token >> 24;
        public Int32 RowIndex => this.Token & 0xffffff;

        public virtual string Name { get => this.name; set => this.name = value; }

        public TypeSymbol()
        {
            this.name = "";
        }

        public TypeSymbol(string name)
        {
            this.name = name;
        }
    }
