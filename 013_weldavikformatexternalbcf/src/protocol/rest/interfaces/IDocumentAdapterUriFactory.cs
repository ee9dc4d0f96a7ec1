/*
 * Builds the URIs to list a project's documents, fetch one by id, and upload a new one.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IDocumentAdapterUriFactory
	{
		Uri CreateGetDocumentsUri(string serverUrl, string bcfVersion, string projectId);

		Uri CreateGetDocumentUri(string serverUrl, string bcfVersion, string projectId, string documentId);

		Uri CreatePostDocumentUri(string serverUrl, string bcfVersion, string projectId);
	}
}
