/*
 * Builds the topic endpoints of a project from serverUrl, version and project id, joined with
 * fixed path segments and no escaping. Only the list address adds the includeAuthorization=true
 * query. POST uses the plain collection path, while PUT and DELETE append '/' and the topic id.
 */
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
    public class TopicAdapterUriFactory : interfaces.ITopicAdapterUriFactory
    {
        public Uri CreateGetTopicsUri(string serverUrl, string bcfVersion, string projectId)
        {
            // Example: server S, version '3.0' and project p give
            // S/bcf/3.0/projects/p/topics?includeAuthorization=true.
            return new Uri(CreateUriStringForTopicsOfProject(serverUrl, bcfVersion, projectId)+"?includeAuthorization=true");
        }

        public Uri CreatePostTopicUri(string serverUrl, string bcfVersion, string projectId)
        {
            return new Uri(CreateUriStringForTopicsOfProject(serverUrl, bcfVersion, projectId));
        }

        public Uri CreatePutTopicUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return new Uri(CreateUriStringForTopicsOfProject(serverUrl, bcfVersion, projectId) + "/"+topicId);
        }

        public Uri CreateDeleteTopicUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            // Same address as CreatePutTopicUri; the two differ only in HTTP method.
            return new Uri(CreateUriStringForTopicsOfProject(serverUrl, bcfVersion, projectId) + "/" + topicId);
        }

        private string CreateUriStringForTopicsOfProject(string serverUrl, string bcfVersion, string projectId)
        {
            return serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/topics";
        }
    }
}
