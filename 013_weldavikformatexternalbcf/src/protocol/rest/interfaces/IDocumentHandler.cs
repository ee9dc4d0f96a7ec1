/*
 * Document operations on DTOs for given server settings, each wrapped in a ResultDTO: list a
 * project's documents, fetch one as a stream, fetch and save it, and add one.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IDocumentHandler
	{
		ResultDTO<IList<DocumentDTO>> GetDocumentDTOs(ServerSettingsDTO serverSettings, ProjectDTO parentProject);
		ResultDTO<DocumentStreamDTO> GetDocumentStreamDTO(ServerSettingsDTO serverSettingsDTO, DocumentDTO document);
		ResultDTO<DocumentStreamDTO> GetAndSaveDocumentStreamDTO(ServerSettingsDTO serverSettingsDTO, DocumentDTO document);
		ResultDTO<DocumentDTO> AddDocument(ServerSettingsDTO serverSettings, DocumentDTO document);
	}
}
