/*
 * Converts document references between JSON text and DTOs. Lists and POST responses are read with
 * the BCF version and parent topic, and ParseSingle turns one DTO into a string.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IDocumentReferenceParser {

        ResultDTO<IList<DocumentReferenceDTO>> ParseMany(string documentReferencesAsJson, string bcfVersion, TopicDTO parentTopic);
        string ParseSingle(DocumentReferenceDTO documentReference);
        ResultDTO<DocumentReferenceDTO> ParsePostResponse(string documentReferenceAsJson, string bcfVersion, TopicDTO parentTopic);

    }
}
