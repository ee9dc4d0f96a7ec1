/*
 * Reads and creates document references of a topic. Each method builds its URI with the injected
 * factory and takes scheme and access token from the token held in AuthenticationTokenSingleton at
 * call time. It returns the server's response text without parsing it.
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
// Add the ability to handle document references via the BCF REST API.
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
    public class DocumentReferenceAdapter:interfaces.IDocumentReferenceAdapter
    {
		private readonly interfaces.IDocumentReferenceAdapterUriFactory m_uriFactory;
		private readonly IRequestClient m_requestClient;

		public DocumentReferenceAdapter(interfaces.IDocumentReferenceAdapterUriFactory uriFactory, IRequestClient requestClient)
		{
			m_uriFactory = uriFactory;
			m_requestClient = requestClient;
		}

		public string GetDocumentReferences(string serverURL, string bcfVersion, string projectId, string topicId)
		{
			Uri uri = m_uriFactory.CreateGetDocumentReferencesUri(serverURL, bcfVersion, projectId, topicId);
			// The token is read at call time, not stored, so a token replaced between calls is
			// picked up. It must not be null, since Scheme and AccessToken are read directly.
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return m_requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}

		public string PostDocumentReference(string serverURL, string bcfVersion, string documentReferenceAsJson, string projectId, string topicId)
		{
			Uri uri = m_uriFactory.CreatePostDocumentReferenceUri(serverURL, bcfVersion, projectId, topicId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			// The reference JSON is posted unchanged; building it and parsing the reply stay with
			// the caller.
			return m_requestClient.CallRequestPost(uri, token.Scheme, token.AccessToken, documentReferenceAsJson);
		}
	}
}
