using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle projects via the BCF REST API.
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
    /// <summary>
    /// The project list carries the authorization query, while the single project address does not.
    /// </summary>
    public class ProjectAdapterUriFactory : interfaces.IProjectAdapterUriFactory
    {
        public Uri CreateGetProjectsUri(string serverUrl, string bcfVersion)
        {
            return (new Uri(createUriStringForAllProjects(serverUrl, bcfVersion) + "?includeAuthorization=true"));
        }

        public Uri CreatePutSingleProjectUri(string serverUrl, string bcfVersion, string projectId)
        {
            return new Uri(createUriStringForSingleProject(serverUrl, bcfVersion, projectId));
        }

        private string createUriStringForSingleProject(string serverUrl, string bcfVersion, string projectId)
        {
            return createUriStringForAllProjects(serverUrl, bcfVersion) + "/" + projectId;
        }

        private string createUriStringForAllProjects(string serverUrl, string bcfVersion)
        {
            return serverUrl + "/bcf/" + bcfVersion + "/projects";
        }
    }
}
