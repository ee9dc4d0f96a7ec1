/*
 * Project lifecycle on the XML side: get a project from a lookup directory, open a path, create or
 * add one with an extensions path, update it, read extensions and close it. Most calls return
 * ResultDTO<ProjectDTO>.
 */
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IXmlHandler {

        ResultDTO<ProjectDTO> GetProject(string lookupDirectory, WorkflowHandlerNetInterface workflowHandler);
        ResultDTO<ProjectDTO> OpenProject(string path, WorkflowHandlerNetInterface workflowHandler);
        ResultDTO<ProjectDTO> CreateProject(ProjectDTO projectDTO, string bcfExtensionsPath, string path, WorkflowHandlerNetInterface workflowHandler);
        ResultDTO<ProjectExtensionsDTO> GetExtensions(string path);
        ResultDTO<ProjectDTO> AddProject(ProjectDTO projectDTO, string bcfExtensionsPath, string lookupDirectory, WorkflowHandlerNetInterface workflowHandler);
        /// <summary>
        /// UpdateProject takes no path and CloseProject takes no arguments, so the open project is
        /// known to the handler between calls.
        /// </summary>
        ResultDTO<ProjectDTO> UpdateProject(ProjectDTO projectDTO, WorkflowHandlerNetInterface workflowHandler);
        void CloseProject();
    }
}
