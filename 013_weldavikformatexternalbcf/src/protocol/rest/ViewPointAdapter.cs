/*
 * Lists and creates viewpoints of a topic. Each call builds its URI with the factory and reads the
 * token currently in AuthenticationTokenSingleton. It passes scheme and access token to the
 * request client and returns the server's text unparsed.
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
// Add the ability to handle viewpoints via the BCF REST API.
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
    public class ViewPointAdapter: interfaces.IViewPointAdapter
    {
		private readonly interfaces.IViewPointAdapterUriFactory uriFactory;
		private readonly IRequestClient requestClient;

		public ViewPointAdapter(interfaces.IViewPointAdapterUriFactory uriFactory, IRequestClient requestClient)
		{
			this.uriFactory = uriFactory;
			this.requestClient = requestClient;
		}

		public string GetViewPoints(string serverURL, string bcfVersion, string projectId, string topicId)
		{
			Uri uri = uriFactory.CreateGetViewPointsUri(serverURL, bcfVersion, projectId, topicId);
			// The token is read per call, so a token replaced in the singleton is used by the next
			// request. It must not be null, since its members are read directly.
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}

		public string PostViewPoint(string serverUrl, string bcfVersion, string viewPointAsJson, string projectId, string topicId)
		{
			Uri uri = uriFactory.CreatePostViewPointUri(serverUrl, bcfVersion, projectId, topicId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			// The viewpoint JSON is posted as given; serializing it and parsing the reply stay
			// with the caller.
			return requestClient.CallRequestPost(uri, token.Scheme, token.AccessToken, viewPointAsJson);
		}
	}
}
