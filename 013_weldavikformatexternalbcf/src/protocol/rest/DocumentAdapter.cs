/*
 * Sends document requests for a project: it lists documents, downloads one and uploads raw bytes.
 * Each call builds the URI through the factory and sends the scheme and access token of the token
 * currently in AuthenticationTokenSingleton. The list returns the body as a string. The download
 * returns the request client's StreamResult, and the upload returns the server's reply text.
 */
using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle documents via the BCF REST API.
//
//
// CORRESPONDING VERSION FEATURE NAME(S) (or None):
//
// None
//
//
// DEFNITION OF DONE DOCUMENT(S) (or N/A):
//
// N/A
//
//

namespace weldavik.format.external.bcf.protocol.rest
{
    public class DocumentAdapter:interfaces.IDocumentAdapter
    {
		private readonly interfaces.IDocumentAdapterUriFactory m_uriFactory;
		private readonly IRequestClient m_requestClient;

		public DocumentAdapter(interfaces.IDocumentAdapterUriFactory uriFactory, IRequestClient requestClient)
		{
			m_uriFactory = uriFactory;
			m_requestClient = requestClient;
		}

		public string GetDocuments(string serverURL, string bcfVersion, string projectId)
		{
			Uri uri = m_uriFactory.CreateGetDocumentsUri(serverURL, bcfVersion, projectId);
			// The token is read per call and must not be null, since its members are read
			// directly.
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return m_requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}

		public StreamResult GetDocument(string serverURL, string bcfVersion, string projectId, string documentId)
		{
			Uri uri = m_uriFactory.CreateGetDocumentUri(serverURL, bcfVersion, projectId, documentId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			// Uses the stream variant of GET, so the document content comes back as a StreamResult
			// instead of a string.
			return m_requestClient.CallRequestGetStream(uri, token.Scheme, token.AccessToken);
		}

		public string PostDocument(string serverURL, string bcfVersion, byte[] documentBinary, string fileName, string projectId)
		{
			Uri uri = m_uriFactory.CreatePostDocumentUri(serverURL, bcfVersion, projectId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			// Sends the bytes with the given file name and the fixed content type
			// application/octet-stream, whatever the kind of file.
			return m_requestClient.CallRequestPost(uri, token.Scheme, token.AccessToken, documentBinary, fileName, "application/octet-stream");
		}
	}
}
