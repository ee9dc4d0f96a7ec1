using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle project extensions via the BCF REST API.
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
    public class ProjectExtensionsAdapterUriFactory : interfaces.IProjectExtensionsAdapterUriFactory
    {
        public Uri CreateGetProjectExtensionsUri(string serverUrl, string bcfVersion, string projectId)
        {
            return (new Uri(serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/extensions"));
        }
    }
}
