// Stand-in for the FastRsync library (not served): rsync-friendly gzip. The input is cut where a
// rolling sum over the last 4096 bytes hits a multiple of 4096 (so cuts follow the content, not
// offsets) and each piece is written as its own gzip member; a change in the input then changes
// only the members around it. Any gzip reader reads the members as one stream.
using System.IO;
using System.IO.Compression;

namespace FastRsync.Compression
{
    public static class GZip
    {
        private const int Window = 4096;

        /// <summary>
        /// Reads source from its current position to its end.
        /// </summary>
        public static void Compress(Stream source, Stream destination)
        {
            var history = new byte[Window];
            var piece = new MemoryStream();
            long sum = 0, count = 0, members = 0;
            int b;
            while ((b = source.ReadByte()) != -1)
            {
                int slot = (int)(count % Window);
                sum += b - history[slot];
                history[slot] = (byte)b;
                count++;
                piece.WriteByte((byte)b);
                if (count >= Window && sum % Window == 0)
                {
                    WriteMember(piece, destination);
                    members++;
                }
            }
            // An empty input still gives one (empty) member.
            if (piece.Length > 0 || members == 0)
            {
                WriteMember(piece, destination);
            }
        }

        private static void WriteMember(MemoryStream piece, Stream destination)
        {
            using (var gzip = new GZipStream(destination, CompressionLevel.Optimal, leaveOpen: true))
            {
                piece.WriteTo(gzip);
            }
            piece.SetLength(0);
        }
    }
}
