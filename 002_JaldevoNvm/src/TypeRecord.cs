/*
 * A plain record of public fields that pairs a TypeNode with a gw reference, two offsets, a count,
 * a line number and a depth.
 */
using System;

    internal class TypeRecord
    {
        public gw sourceRef;
        public Int32 startOffset;
        public Int32 endOffset;
        public Int32 count;
        public Int32 lineNumber;
        public TypeNode typeNode;
        public Int32 depth;
    }
