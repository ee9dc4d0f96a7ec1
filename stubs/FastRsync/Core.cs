// Stand-in for the FastRsync library (not served): the binary layout shared by signatures and
// deltas, the rolling checksum, and progress reports.
using System.IO;
using System.Text;

namespace FastRsync.Core
{
    public static class BinaryFormat
    {
        public const int DefaultChunkSize = 2048;
        public static readonly byte[] SignatureHeader = Encoding.ASCII.GetBytes("FRSIG1");
        public static readonly byte[] DeltaHeader = Encoding.ASCII.GetBytes("FRDLT1");
        public const byte CopyCommand = 0x60;
        public const byte DataCommand = 0x80;
        public const byte EndCommand = 0xFF;

        public static void ExpectHeader(BinaryReader reader, byte[] header)
        {
            byte[] read = reader.ReadBytes(header.Length);
            if (read.Length != header.Length || !System.Linq.Enumerable.SequenceEqual(read, header))
            {
                throw new InvalidDataException("The stream does not start with the expected FastRsync header");
            }
        }

        /// <summary>
        /// Reads up to count bytes, fewer only at the end of the stream.
        /// </summary>
        public static int ReadFull(Stream stream, byte[] buffer, int count)
        {
            int total = 0, read;
            while (total < count && (read = stream.Read(buffer, total, count - total)) > 0)
            {
                total += read;
            }
            return total;
        }
    }
}

namespace FastRsync.Hash
{
    /// <summary>
    /// Adler-32 over a window, rolled one byte at a time.
    /// </summary>
    public static class Adler32RollingChecksum
    {
        public static uint Calculate(byte[] block, int offset, int count)
        {
            uint a = 1, b = 0;
            for (int i = offset; i < offset + count; i++)
            {
                a = (a + block[i]) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }

        /// <summary>
        /// The checksum of the window moved one byte: remove leaves it, add enters it.
        /// </summary>
        public static uint Rotate(uint checksum, byte remove, byte add, int chunkSize)
        {
            uint b = checksum >> 16 & 0xffff;
            uint a = checksum & 0xffff;
            a = (uint)(((long)a - remove + add + 65521) % 65521);
            b = (uint)(((long)b - (chunkSize * (long)remove % 65521) + a - 1 + 2 * 65521L) % 65521);
            return (b << 16) | a;
        }
    }
}

namespace FastRsync.Diagnostics
{
    public class ProgressReport
    {
        public long CurrentPosition { get; set; }
        public long Total { get; set; }
    }
}
