/*
 * Sends comment requests for one topic to the BCF server. Each method builds its URI through the
 * injected factory, then reads the current token from AuthenticationTokenSingleton. It passes the
 * token's scheme and access token to the request client. Response bodies come back as raw strings
 * for the caller to parse, so no JSON handling happens here. The token is read fresh on every
 * call, so a token replaced between calls is used by the next request.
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
// Add the ability to handle comments via the BCF REST API.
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
    public class CommentAdapter: interfaces.ICommentAdapter
    {
		private readonly interfaces.ICommentAdapterUriFactory uriFactory;
		private readonly IRequestClient requestClient;

		public CommentAdapter(interfaces.ICommentAdapterUriFactory uriFactory, IRequestClient requestClient)
		{
			this.uriFactory = uriFactory;
			this.requestClient = requestClient;
		}
		public string GetComments(string serverURL, string bcfVersion, string projectId, string topicId)
		{
			Uri uri = uriFactory.CreateGetCommentsUri(serverURL, bcfVersion, projectId, topicId);
			// A token must be set before any call. With a null token this line throws
			// NullReferenceException, which CallAdapter does not catch and therefore does not
			// retry.
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}

		public string PostComment(string serverURL, string bcfVersion, string commentAsJson, string projectId, string topicId)
		{
			Uri uri = uriFactory.CreatePostCommentUri(serverURL, bcfVersion, projectId, topicId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			// The JSON body is sent as given, and the server's reply text is returned unparsed.
			return requestClient.CallRequestPost(uri, token.Scheme, token.AccessToken, commentAsJson);
		}

        public string PutComment(string serverURL, string bcfVersion, string commentAsJson, string projectId, string topicId, string commentId)
        {
            Uri uri = uriFactory.CreatePutCommentUri(serverURL, bcfVersion, projectId, topicId, commentId);
            IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
            return requestClient.CallRequestPut(uri, token.Scheme, token.AccessToken, commentAsJson);
        }

        public bool DeleteComment(string serverURL, string bcfVersion, string projectId, string topicId, string commentId)
        {
            Uri uri = uriFactory.CreateDeleteCommentUri(serverURL, bcfVersion, projectId, topicId, commentId);
            IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
            // Whatever CallRequestDelete returns is ignored.
            requestClient.CallRequestDelete(uri, token.Scheme, token.AccessToken);
            // True is returned whenever the request returns without throwing, so a failed delete
            // reaches the caller only as an exception.
            return true;
        }
    }
}
