/*
 * Builds the comment endpoints for a topic from one base path of server URL, version, project id
 * and topic id. The collection path serves GET and POST. The collection path plus a comment id
 * serves PUT and DELETE. Pieces are joined as given with no escaping or trimming, so a server URL
 * ending in '/' yields a double slash.
 */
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
    public class CommentAdapterUriFactory: interfaces.ICommentAdapterUriFactory
    {
        public Uri CreateGetCommentsUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            // Example: server S, version '2.1', project p and topic t give
            // S/bcf/2.1/projects/p/topics/t/comments?includeAuthorization=true. Only the GET adds
            // this query.
            return new Uri(createUriStringForCommentsOfTopic(serverUrl, bcfVersion, projectId, topicId) + "?includeAuthorization=true");
        }

        public Uri CreatePostCommentUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return new Uri(createUriStringForCommentsOfTopic(serverUrl, bcfVersion, projectId, topicId));
        }

        public Uri CreatePutCommentUri(string serverUrl, string bcfVersion, string projectId, string topicId, string commentId)
        {
            return new Uri(createUriStringForSingleCommentOfTopic(serverUrl, bcfVersion, projectId, topicId, commentId));
        }

        public Uri CreateDeleteCommentUri(string serverURL, string bcfVersion, string projectId, string topicId, string commentId)
        {
            // Same address as CreatePutCommentUri; the two differ only in the HTTP method the
            // caller uses.
            return new Uri(createUriStringForSingleCommentOfTopic(serverURL, bcfVersion, projectId, topicId, commentId));
        }

        private string createUriStringForCommentsOfTopic(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/topics/" + topicId + "/comments";
        }

        private string createUriStringForSingleCommentOfTopic(string serverUrl, string bcfVersion, string projectId, string topicId, string commentId)
        {
            // Appends '/' and the comment id to the collection path, so comment c of the example
            // above becomes .../topics/t/comments/c.
            return string.Format("{0}/{1}", createUriStringForCommentsOfTopic(serverUrl, bcfVersion, projectId, topicId), commentId);
        }
    }
}
