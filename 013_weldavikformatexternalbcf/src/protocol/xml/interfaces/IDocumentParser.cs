/*
 * Reads a project directory into DocumentDTOs with a workflow handler, wrapped in ResultDTO, and
 * takes no BCF version.
 */
using System.Collections.Generic;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.protocol.xml.dto;


namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IDocumentParser {

        ResultDTO<IList<DocumentDTO>> ParseProjectDirectory(string projectDirectory, WorkflowHandlerNetInterface workflowHandler);

    }
}
