/*
 * Holds a string, a byte array, a flag, a label and a tag byte, all readable and writable through
 * plain properties. The backing fields are hidden from the debugger view, so only the properties
 * show there.
 */
using System.Diagnostics;

    internal class BlobData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string stringValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] blobValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool boolValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte tag;

        public string StringValue { get => this.stringValue; set => this.stringValue = value; }

        public byte[] BlobValue { get => this.blobValue; set => this.blobValue = value; }

        public bool BoolValue { get => this.boolValue; set => this.boolValue = value; }
        /// <summary>
        /// A tag of zero counts as no tag, so any value from 1 to 255 makes HasTag true.
        /// </summary>
        public bool HasTag => this.Tag != 0;
        public string Label { get => this.label; set => this.label = value; }

        public byte Tag { get => this.tag; set => this.tag = value; }
    }
