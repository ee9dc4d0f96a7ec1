using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle document references via the BCF REST API.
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
    /// GET and POST use the same document references address.
    /// </summary>
    public class DocumentReferenceAdapterUriFactory : interfaces.IDocumentReferenceAdapterUriFactory
    {
        public Uri CreateGetDocumentReferencesUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return new Uri(CreateUriStringForDocumentReferencesOfTopic(serverUrl, bcfVersion, projectId, topicId));
        }

        public Uri CreatePostDocumentReferenceUri(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            return new Uri(CreateUriStringForDocumentReferencesOfTopic(serverUrl, bcfVersion, projectId, topicId));
        }

        private string CreateUriStringForDocumentReferencesOfTopic(string serverUrl, string bcfVersion, string projectId, string topicId)
        {
            // The path segment is spelled "document_references" with an underscore, and it must
            // match that exactly.
            return serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/topics/" + topicId + "/document_references";
        }
    }
}
