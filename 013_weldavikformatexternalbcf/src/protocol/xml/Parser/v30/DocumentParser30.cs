using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.Parser;
using weldavik.format.external.bcf.protocol.xml.schema.v30;
using System.IO;
using System;

namespace weldavik.format.external.bcf.protocol.xml.Parser.v30
{
    /// <summary>
    /// Parser for the <see cref="Document"/> object.
    /// </summary>
    public class DocumentParser30 : IDocumentParser30
    {
        /// <summary>
        /// Gets a <see cref="DocumentDTO"/> from the given <see cref="Document"/>.
        /// </summary>
        /// <param name="document">The <see cref="Document"/> object to parse.</param>
        /// <returns>Returns the <see cref="DocumentDTO"/> of the given <see cref="Document"/>.</returns>
        public DocumentDTO ToDocumentDTO(Document document)
        {
            DocumentDTO documentDTO = null;
            // A null document gives null rather than an empty DTO.
            if (document != null )
            {
                documentDTO = new DocumentDTO(document.Guid, document.Filename);
            }
            return documentDTO;

        }

        /// <summary>
        /// Returns the schema <see cref="Document"/> for the given guid and file path.
        /// </summary>
        /// <param name="guid">The guid of the document.</param>
        /// <param name="filePath">The file path of the document.</param>
        /// <returns>Returns a schema <see cref="Document"/> object with the given information.</returns>
        public Document ToDocument(Guid guid, string filePath)
        {
            // A null path gives null; only the file name is kept, so any directory part is
            // dropped.
            if (filePath == null)
                return null;

            return new Document()
            {
                Guid = guid.ToString(),
                Filename = Path.GetFileName(filePath)
            };
        }
    }
}
