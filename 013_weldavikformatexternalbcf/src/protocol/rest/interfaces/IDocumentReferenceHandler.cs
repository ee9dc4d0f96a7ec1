/*
 * Reads the document references of a topic from a REST server and adds new ones. Each call takes
 * the server settings and returns its result wrapped in ResultDTO.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IDocumentReferenceHandler {

        ResultDTO<IList<DocumentReferenceDTO>> GetDocumentReferenceDTOs(ServerSettingsDTO serverSettings, TopicDTO parentTopic);
        ResultDTO<DocumentReferenceDTO> AddDocumentReference(ServerSettingsDTO serverSettings, DocumentReferenceDTO documentReference);

    }
}
