/*
 * Compresses a source stream into a destination stream with the FastRsync library's GZip
 * compressor.
 */
using System.IO;
using FastRsync.Compression;

namespace Gardalor.Contractor.Gemini.Models.Api.Client.Utils
{
    public class GzipRsyncable
    {
        public static void Compress(Stream sourceStream, Stream destStream)
        {
            GZip.Compress(sourceStream, destStream);
        }
    }
}
