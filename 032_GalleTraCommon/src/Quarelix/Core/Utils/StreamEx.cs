/*
 * Writes a whole byte array to a stream in one call.
 */
using System.IO;

namespace Quarelix.Core.Utils
{
    public static class StreamEx
    {
        public static void Write(this Stream s, byte[] arr)
        {
            s.Write(arr, 0, arr.Length);
        }
    }
}
