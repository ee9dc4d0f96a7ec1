/*
 * Parses document JSON into DTOs for a version and parent project. It also saves a fetched
 * document stream under product, project and document identifiers and a name, and reads a
 * document's bytes and its file name without path.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IDocumentParser
	{
		ResultDTO<IList<DocumentDTO>> ParseMany(string documentsAsJson, string bcfVersion, ProjectDTO parentProject);
		ResultDTO<DocumentDTO> ParseSingle(string documentAsJson, string bcfVersion, ProjectDTO parentProject);
		ResultDTO<DocumentStreamDTO> SaveDocumentStream(ResultDTO<DocumentStreamDTO> documentStreamDto, string productId, string projectId, string documentId, string documentName);
		byte[] GetBinary(DocumentDTO document);
		string GetFileNameWithoutPath(DocumentDTO document);
	}
}
