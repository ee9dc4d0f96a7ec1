using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle components via the BCF REST API.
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
    public class ComponentAdapterUriFactory: interfaces.IComponentAdapterUriFactory
    {
        /// <summary>
        /// Example: ".../projects/p/topics/t/viewpoints/v/selection". The parts are joined as
        /// given, with no escaping.
        /// </summary>
        public Uri CreateGetSelectedComponentsUri(string serverUrl, string bcfVersion, string projectId, string topicId, string viewPointId)
        {
            return new Uri(serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/topics/" + topicId + "/viewpoints/"+viewPointId+"/selection");
        }
    }
}
