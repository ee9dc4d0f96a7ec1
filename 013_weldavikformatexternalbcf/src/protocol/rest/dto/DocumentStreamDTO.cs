/*
 * Carries a document as a Stream together with its size, type and path; the class is not
 * IDisposable, so disposing the stream is left to its user.
 */
using System.IO;

namespace weldavik.format.external.bcf.protocol.rest.dto {
    public class DocumentStreamDTO : AbstractBcfDTO
    {
        public DocumentStreamDTO( string bcfVersion )
            : base( bcfVersion )
        {
        }

        public Stream Stream { get; set; }

        public long Size { get; set; }

        public string Type { get; set; }

        public string Path { get; set; }
    }
}
