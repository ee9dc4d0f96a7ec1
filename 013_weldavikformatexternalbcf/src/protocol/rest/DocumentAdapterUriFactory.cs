using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle documents via the BCF REST API.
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
    /// Document addresses sit under the project, not under a topic. A single document is addressed
    /// by adding its id.
    /// </summary>
    public class DocumentAdapterUriFactory : interfaces.IDocumentAdapterUriFactory
    {
        public Uri CreateGetDocumentsUri(string serverUrl, string bcfVersion, string projectId)
        {
            return new Uri(CreateUriStringForDocumentsOfProject(serverUrl, bcfVersion, projectId));
        }

        public Uri CreateGetDocumentUri(string serverUrl, string bcfVersion, string projectId, string documentId)
        {
            return new Uri(CreateUriStringForDocumentsOfProject(serverUrl, bcfVersion, projectId) + "/" + documentId);
        }

        public Uri CreatePostDocumentUri(string serverUrl, string bcfVersion, string projectId)
        {
            return new Uri(CreateUriStringForDocumentsOfProject(serverUrl, bcfVersion, projectId));
        }

        private string CreateUriStringForDocumentsOfProject(string serverUrl, string bcfVersion, string projectId)
        {
            return serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/documents";
        }
    }
}
