/*
 * Sends topic requests for a project: listing, creating, updating and deleting topics. Every
 * method asks the URI factory for the address and reads the current token from
 * AuthenticationTokenSingleton. It hands the scheme and access token to the request client. GET,
 * POST and PUT return the server's text as is. Authentication failures are not caught here, so
 * they reach whoever made the call.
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
// Add the ability to handle topics via the BCF REST API.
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
    public class TopicAdapter: interfaces.ITopicAdapter
    {
		private readonly interfaces.ITopicAdapterUriFactory uriFactory;
		private readonly IRequestClient requestClient;

		public TopicAdapter(interfaces.ITopicAdapterUriFactory uriFactory, IRequestClient requestClient)
		{
			this.uriFactory = uriFactory;
			this.requestClient = requestClient;
		}

		public string GetTopics(string serverURL, string bcfVersion, string projectId)
		{
			Uri uri = uriFactory.CreateGetTopicsUri(serverURL, bcfVersion, projectId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}

		public string PostTopic(string serverURL, string bcfVersion, string topicAsJson, string projectId)
		{
			Uri uri = uriFactory.CreatePostTopicUri(serverURL, bcfVersion, projectId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			// The topic JSON is sent unchanged, and the reply is returned for the caller to parse.
			return requestClient.CallRequestPost(uri, token.Scheme, token.AccessToken, topicAsJson);
		}

        public string PutTopic(string serverURL, string bcfVersion, string topicAsJson, string projectId, string topicId)
        {
            Uri uri = uriFactory.CreatePutTopicUri(serverURL, bcfVersion, projectId, topicId);
            IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
            // PUT addresses the single topic by topicId and sends the full JSON body.
            return requestClient.CallRequestPut(uri, token.Scheme, token.AccessToken, topicAsJson);
        }

        public bool DeleteTopic(string serverURL, string bcfVersion, string projectId, string topicId)
        {
            var uri = uriFactory.CreateDeleteTopicUri(serverURL, bcfVersion, projectId, topicId);
            var token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
            // Whatever CallRequestDelete returns is ignored.
            requestClient.CallRequestDelete(uri, token.Scheme, token.AccessToken);
            // True is returned whenever the request returns without throwing; a failure arrives
            // only as an exception.
            return true;
        }

    }
}
