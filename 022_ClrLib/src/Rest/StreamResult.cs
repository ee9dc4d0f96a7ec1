using System.IO;

namespace ClrLib.Rest
{
    /// <summary>
    /// A downloaded body: its bytes as a stream positioned at the start, its length and its
    /// content type.
    /// </summary>
    public class StreamResult
    {
        public long Size { get; set; }
        public Stream Stream { get; set; }
        public string Type { get; set; }
    }
}
