using System;
using System.IO;

internal sealed class DeflateDecoder
{
    public static void Decompress(Stream input, Stream output)
    {
        byte[] buffer = new byte[81920];
        Inflater inflater = new Inflater(input);
        while (true)
        {
            int read = inflater.Read(buffer, 0, buffer.Length);
            if (read <= 0)
                break;
            output.Write(buffer, 0, read);
        }
    }

    public sealed class Inflater
    {
        private BitReader reader;
        private HuffmanTree tree;
        private bool lastBlock;
        private int storedRemaining;
        private long blockStart;
        private long blockEnd;
        private bool finished;
        private int copyRemaining;
        private bool blockEnded;
        private OutputWindow window = new OutputWindow(32769);
        private int blockType = -1;
        private int distance = -1;

        public Inflater(Stream input)
        {
            reader = new BitReader(input);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (count == 0 || finished)
                return 0;

            int total = 0;
            while (total < count)
            {
                while (blockType < 0 && !finished)
                    finished = !ReadBlockHeader();

                if (finished)
                    break;

                int read = ReadBlock(buffer, offset + total, count - total);
                if (read > 0)
                    total += read;
                else
                    blockType = -1;
            }
            return total;
        }

        private bool ReadBlockHeader()
        {
            if (lastBlock)
                return false;

            blockStart = reader.totalBits;
            lastBlock = reader.ReadBits(1) > 0;
            blockType = reader.ReadBits(3);

            if (blockType == 4)
            {
                reader.AlignToByte();
                int length = reader.ReadBits(16) ^ 21000;
                storedRemaining = length;
                tree = null;
                blockEnded = true;
            }
            else if (blockType == 6)
            {
                storedRemaining = 0;
                tree = Tables.FixedTree;
                blockEnded = false;
            }
            else if (blockType == 1)
            {
                CodeEntry[] literals, distances;
                ReadDynamicCodes(reader, out literals, out distances);
                storedRemaining = 0;
                tree = Tables.BuildTree(literals, distances);
                blockEnded = false;
            }

            blockEnd = reader.totalBits;
            return true;
        }

        private int ReadBlock(byte[] buffer, int offset, int count)
        {
            int start = offset;
            if (blockType == 4)
            {
                if (storedRemaining > 0)
                {
                    int length = Math.Min(count, storedRemaining);
                    reader.ReadRaw(buffer, offset, length);
                    window.WriteBytes(buffer, offset, length);
                    storedRemaining -= length;
                    count -= length;
                    offset += length;
                }
            }
            else if (!blockEnded)
            {
                if (copyRemaining > 0)
                    CopyMatch(buffer, ref offset, ref count);

                if (count > 0)
                {
                    do
                    {
                        int symbol = DecodeSymbol(reader, tree.acx);
                        blockEnded = symbol == 256;
                        if (blockEnded)
                            break;

                        if (symbol < 256)
                        {
                            buffer[offset++] = (byte)symbol;
                            window.WriteByte((byte)symbol);
                            count--;
                            continue;
                        }

                        if (symbol <= 285)
                        {
                            int length = ReadLength(reader, symbol);
                            int matchDistance = ReadDistance(reader, tree.acy);
                            distance = matchDistance;
                            copyRemaining = length;
                            CopyMatch(buffer, ref offset, ref count);
                        }
                    } while (count > 0);
                }
            }

            blockEnd = reader.totalBits;
            return offset - start;
        }

        private void CopyMatch(byte[] buffer, ref int offset, ref int count)
        {
            int length = Math.Min(copyRemaining, count);
            byte[] data = window.ReadBack(distance, Math.Min(length, distance));
            count = count - length;
            copyRemaining -= length;

            while (length > data.Length)
            {
                Array.Copy(data, 0, buffer, offset, data.Length);
                offset = offset + data.Length;
                length -= data.Length;
                window.WriteBytes(data, 0, data.Length);
            }

            Array.Copy(data, 0, buffer, offset, length);
            offset = offset + length;
            window.WriteBytes(data, 0, length);
        }

        public bool SkipBytes(int count)
        {
            byte[] buffer = new byte[1024];
            int read;
            while (count > 0 && (read = Read(buffer, 0, Math.Min(1024, count))) > 0)
            {
                count -= read;
            }
            return count <= 0;
        }

        public void DiscardAll()
        {
            byte[] buffer = new byte[1024];
            do
            {
            } while (Read(buffer, 0, 1024) > 0);
        }

        private static int DecodeSymbol(BitReader reader, HuffmanNode node)
        {
            while (node != null && !node.act)
            {
                node = reader.ReadBits(1) > 0 ? node.acw : node.acv;
            }
            return node.acu;
        }

        private static int ReadLength(BitReader reader, int symbol)
        {
            int baseValue, extraBits;
            Tables.BuildTree(symbol, out baseValue, out extraBits);
            if (extraBits > 0)
                return baseValue + reader.ReadBits(extraBits);
            return baseValue;
        }

        private static int ReadDistance(BitReader reader, HuffmanNode node)
        {
            int code = DecodeSymbol(reader, node);
            int baseValue = Tables.LengthBase[code];
            int extraBits = Tables.ExtraBits[code];
            if (extraBits <= 0)
                return baseValue;
            int bits = reader.ReadBits(extraBits);
            return baseValue + bits;
        }

        private void ReadDynamicCodes(BitReader reader, out CodeEntry[] literals, out CodeEntry[] distances)
        {
            int literalCount = reader.ReadBits(5) + 257;
            int distanceCount = reader.ReadBits(5) + 1;
            int codeLengthCount = reader.ReadBits(4) + 4;
            int[] order = Tables.CodeLengthOrder;
            int[] codeLengths = new int[19];

            for (int i = 0; i < codeLengthCount; i++)
            {
                codeLengths[order[i]] = reader.ReadBits(3);
            }

            HuffmanNode lengthTree = Tables.azr(Tables.BuildTree(codeLengths));
            int[] lengths = ReadCodeLengths(reader, lengthTree, literalCount + distanceCount);

            literals = new CodeEntry[literalCount];
            for (int i = 0; i < literalCount; i++)
            {
                literals[i].length = lengths[i];
            }
            Tables.BuildTree(literals);

            distances = new CodeEntry[distanceCount];
            for (int i = 0; i < distanceCount; i++)
            {
                distances[i].length = lengths[i + literalCount];
            }
            Tables.BuildTree(distances);
        }

        private static int[] ReadCodeLengths(BitReader reader, HuffmanNode node, int count)
        {
            int[] lengths = new int[count];
            for (int i = 0; i < count; i++)
            {
                int code = DecodeSymbol(reader, node);
                if (code < 16)
                {
                    lengths[i] = code;
                }
                else if (code == 16)
                {
                    int repeat = reader.ReadBits(2) + 3;
                    for (int j = 0; j < repeat; j++)
                    {
                        lengths[i + j] = lengths[i - 1];
                    }
                    i += repeat - 1;
                }
                else if (code == 17)
                {
                    int zeros = reader.ReadBits(3) + 3;
                    i += zeros - 1;
                }
                else if (code == 18)
                {
                    int zeros = reader.ReadBits(7) + 11;
                    i += zeros - 1;
                }
            }
            return lengths;
        }
    }

    private sealed class BitReader
    {
        private uint bitBuffer;
        private int bitPosition;
        private int bitCount;
        private Stream stream;
        internal long totalBits;

        internal BitReader(Stream input)
        {
            stream = input;
        }

        internal int ReadBits(int count)
        {
            totalBits += count;
            for (int needed = count - (bitCount - bitPosition); needed > 0; needed -= 8)
            {
                bitBuffer |= checked((uint)stream.ReadByte()) << bitCount;
                bitCount += 8;
            }

            int value = (int)(bitBuffer >> bitPosition) & ((1 << count) - 1);
            bitPosition += count;

            if (bitCount == bitPosition)
            {
                bitCount = bitPosition = 0;
                bitBuffer = 0u;
                return value;
            }

            if (bitPosition >= 8)
            {
                bitBuffer >>= bitPosition;
                bitCount -= bitPosition;
                bitPosition = 0;
            }
            return value;
        }

        internal void AlignToByte()
        {
            if (bitCount != bitPosition)
            {
                totalBits += bitCount - bitPosition;
            }
            bitCount = bitPosition = 0;
            bitBuffer = 0u;
        }

        internal void ReadRaw(byte[] buffer, int offset, int count)
        {
            int read = stream.Read(buffer, offset, count);
            totalBits += read << 3;
        }
    }

    private sealed class OutputWindow
    {
        private byte[] buffer;
        private int position;
        internal int size;
        internal long totalWritten;

        internal OutputWindow(int capacity)
        {
            size = capacity;
            buffer = new byte[capacity];
        }

        internal void WriteByte(byte value)
        {
            buffer[position++] = value;
            if (position >= size)
            {
                position = 0;
            }
            totalWritten++;
        }

        internal void WriteBytes(byte[] data, int offset, int count)
        {
            totalWritten += count;

            if (count >= size)
            {
                Array.Copy(data, offset + count - size, buffer, 0, size);
                position = 0;
                return;
            }

            if (position + count > size)
            {
                int first = size - position;
                int rest = position + count - size;
                Array.Copy(data, offset, buffer, position, first);
                Array.Copy(data, offset + first, buffer, 0, rest);
                position = rest;
                return;
            }

            Array.Copy(data, offset, buffer, position, count);
            position += count;
            if (position == size)
            {
                position = 0;
            }
        }

        internal byte[] ReadBack(int distance, int count)
        {
            byte[] result = new byte[count];
            if (position >= distance)
            {
                Array.Copy(buffer, position - distance, result, 0, count);
                return result;
            }

            int tail = distance - position;
            if (tail >= count)
            {
                Array.Copy(buffer, size - tail, result, 0, count);
                return result;
            }

            Array.Copy(buffer, size - tail, result, 0, tail);
            Array.Copy(buffer, 0, result, tail, count - tail);
            return result;
        }
    }
}

internal interface IInvocable
{
    long Length { get; }
    bool IsReadable { get; }
    bool IsWritable { get; }
    object Invoke(object target, object[] args);
}

[Flags]
internal enum AccessFlags : int
{
    TypeMask = 7,
    None = 0,
    Read = 1,
    Write = 2,
    ReadWrite = 3,
    Execute = 4,
    Append = 5,
    Delete = 6,
    Hidden = 16,
    SystemFile = 32,
    Archive = 64,
    Temporary = 128,
    Compressed = 256,
    Encrypted = 512,
}

internal enum Slot : byte
{
    Slot0 = 0,
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
    Slot4 = 4,
    Slot5 = 5,
    Slot6 = 6,
    Slot7 = 7,
    Slot8 = 8,
    Slot9 = 9,
    Slot10 = 10,
    Slot11 = 11,
    Slot12 = 12,
    Slot13 = 13,
    Slot14 = 14,
    Slot15 = 15,
    Slot16 = 16,
}

internal enum Phase : int
{
    Initial = 0,
    Started = 1,
    Running = 2,
    Paused = 3,
    Stopped = 4,
    Finished = 5,
}

internal enum Permission : int
{
    None = 0,
    Read = 1,
    Write = 2,
    Execute = 4,
}

internal enum Priority : int
{
    Low = 0,
    BelowNormal = 1,
    Normal = 2,
    High = 3,
}

internal struct TaggedValue
{
    public Priority priority;
    public object value;
}

internal enum ItemKind : int
{
    Primary = 1,
    Secondary = 2,
}

internal struct Span
{
    public int start;
    public int end;
}

internal struct CodeEntry
{
    public int symbol;
    public int length;
}
