/*
 * Raw document calls for a project: list documents as a string, fetch one as a StreamResult, and
 * upload bytes under a file name.
 */
using ClrLib.Rest;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IDocumentAdapter
	{
		string GetDocuments(string serverURL, string bcfVersion, string projectId);
		StreamResult GetDocument(string serverURL, string bcfVersion, string projectId, string documentId);
		string PostDocument(string serverURL, string bcfVersion, byte[] documentBinary, string fileName, string projectId);
	}
}
