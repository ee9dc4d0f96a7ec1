using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;

namespace weldavik.format.external.bcf.protocol.xml.Parser {
    /// <summary>
    /// Converts a topic's document references between the exchange-file wrappers and
    /// DocumentReferenceDTO records in both directions. The reference is kept as the file writes
    /// it (a path or document GUID inside the archive, or an outside link), so a saved file gets
    /// it back unchanged.
    /// </summary>
    public class DocumentReferenceParser : IDocumentReferenceParser {
        private readonly ISchemaWrapperFactory m_schemaWrapperFactory;

        public DocumentReferenceParser(ISchemaWrapperFactory schemaWrapperFactory) {
            m_schemaWrapperFactory = schemaWrapperFactory;
        }

        /// <summary>
        /// A topic without references gives an empty list.
        /// </summary>
        public IList<DocumentReferenceDTO> ParseSchemaDocumentReferences(IList<IDocumentReferenceWrapper> documentReferences, string topicDirectory, string bcfVersion)
        {
            if (documentReferences == null)
            {
                return new List<DocumentReferenceDTO>();
            }

            return documentReferences.Select(reference => new DocumentReferenceDTO
            {
                Id = reference.Guid,
                Description = reference.Description,
                IsExternal = reference.IsExternal,
                Reference = reference.Reference
            }).ToList();
        }

        public IList<IDocumentReferenceWrapper> ParseManyDocumentReferenceDTOs(IList<DocumentReferenceDTO> documentReferenceDTOs)
        {
            return documentReferenceDTOs.Select(reference => m_schemaWrapperFactory.CreateDocumentReference(
                reference.Id, reference.Description, reference.IsExternal, reference.Reference)).ToList();
        }
    }
}
