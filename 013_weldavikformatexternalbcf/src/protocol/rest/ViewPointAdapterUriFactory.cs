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
    public class ViewPointAdapterUriFactory: interfaces.IViewPointAdapterUriFactory
    {
        /// <summary>
        /// Example: ".../topics/t/viewpoints?includeAuthorization=true". The POST address is the
        /// same without the query.
        /// </summary>
        public Uri CreateGetViewPointsUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return new Uri(createUriStringForViewPointsOfTopic(serverUrl, bcfVersion, projectId, topicId) + "?includeAuthorization=true");
        }

        public Uri CreatePostViewPointUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return new Uri(createUriStringForViewPointsOfTopic(serverUrl, bcfVersion, projectId, topicId));
        }

        private string createUriStringForViewPointsOfTopic(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/topics/" + topicId + "/viewpoints";
        }
    }
}
