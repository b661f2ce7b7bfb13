/*
 * A named type node that carries an arbitrary object Value and an integer Index. It reports itself
 * as a literal through both IsLiteral and Kind, and its fields are hidden from the debugger view.
 */
using System.Diagnostics;

    internal class LiteralType : TypeNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int index;

        public object Value { get => this.value; set => this.value = value; }

        public int Index { get => this.index; set => this.index = value; }

        public override gv Kind => gv.lit;

        public override bool IsLiteral => true;

        public LiteralType(string name) : base(name)
        {
        }
    }
