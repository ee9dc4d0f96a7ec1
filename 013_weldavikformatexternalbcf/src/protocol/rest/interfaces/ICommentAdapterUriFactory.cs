/*
 * Builds one URI per comment operation from server address, version, project and topic. The put
 * and delete URIs also need the comment id, while get and post address the topic's comments.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface ICommentAdapterUriFactory
	{
		Uri CreateGetCommentsUri(string serverUrl, string bcfVersion, string projectId, string topicId);
		Uri CreatePostCommentUri(string serverUrl, string bcfVersion, string projectId, string topicId);
		Uri CreatePutCommentUri(string serverUrl, string bcfVersion, string projectId, string topicId, string commentId);
		Uri CreateDeleteCommentUri(string serverURL, string bcfVersion, string projectId, string topicId, string commentId);
	}
}
