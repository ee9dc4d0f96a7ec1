/*
 * Converts document references both ways between schema wrappers and DTOs. Reading from the schema
 * also takes the topic directory and BCF version.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {
    public interface IDocumentReferenceParser {
        IList<DocumentReferenceDTO> ParseSchemaDocumentReferences(IList<IDocumentReferenceWrapper> documentReferences, string topicDirectory, string bcfVersion);
        IList<IDocumentReferenceWrapper> ParseManyDocumentReferenceDTOs(IList<DocumentReferenceDTO> documentReferenceDTOs);
    }
}
