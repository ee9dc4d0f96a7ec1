/*
 * Works on the document files of a BCF project on disk. It copies the listed documents into a temp
 * path and parses a project directory into DocumentDTOs for a given BCF version.
 */
using System.Collections.Generic;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml {
    public interface IDocumentHandler {
        void CopyDocuments(IList<string> projectDocumentsFQN, string tempPath, string bcfVersion);
        ResultDTO<IList<DocumentDTO>> ParseProjectDirectory(string projectDirectory, WorkflowHandlerNetInterface workflowHandler, string bcfVersion);
    }
}
