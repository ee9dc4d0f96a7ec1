/*
 * Routes document operations to the implementation registered for a given BCF version. The base
 * VersionSpecificSelector picks one of the handlers passed in by version string. Each call casts
 * that pick to IDocumentHandler and forwards all arguments unchanged.
 */
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.schema.v30;
using System.Collections.Generic;
using X=System.Xml.Serialization;
using weldavik.bridge.format.external.bcf;
using weldavik.bridge.format.external.bcf.workflow;

namespace weldavik.format.external.bcf.protocol.xml.handler
{
    /// <summary>
    /// Handling the document read and write.
    /// </summary>
    public class DocumentHandler : VersionSpecificSelector, IDocumentHandler
    {
        /// <summary>
        /// The list supplies the version-specific handlers the base class chooses from.
        /// </summary>
        public DocumentHandler(List< IVersionSpecific> handler)
            :base( handler)
        {

        }

        /// <summary>
        /// The handler selected for bcfVersion must implement IDocumentHandler, otherwise the cast
        /// yields null and the call fails.
        /// </summary>
        public void CopyDocuments(IList<string> projectDocumentsFQN, string tempPath, string bcfVersion)
        {
            (GetVersionSpecific(bcfVersion) as IDocumentHandler).CopyDocuments(projectDocumentsFQN, tempPath, bcfVersion);
        }

        public ResultDTO<IList<DocumentDTO>> ParseProjectDirectory(string projectDirectory, WorkflowHandlerNetInterface workflowHandler, string bcfVersion)
        {
            return (GetVersionSpecific(bcfVersion) as IDocumentHandler).ParseProjectDirectory(projectDirectory, workflowHandler, bcfVersion);
        }
    }
}
