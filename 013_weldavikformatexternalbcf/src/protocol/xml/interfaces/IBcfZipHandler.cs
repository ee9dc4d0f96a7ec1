/*
 * Reads and writes BCF zip files on the XML side. It finds or opens a project, reads extensions,
 * and adds, creates or updates a zip from schema wrappers. Each topic arrives as a pair of its
 * markup and its list of visualization infos, and project documents arrive as fully qualified
 * names.
 */
using System;
using System.Collections.Generic;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IBcfZipHandler {
        ResultDTO<ProjectDTO> GetProjectFromBcfZip(string lookupDirectory, WorkflowHandlerNetInterface workflowHandler);
        ResultDTO<ProjectDTO> OpenProject(string path, WorkflowHandlerNetInterface workflowHandler);
        ResultDTO<ProjectExtensionsDTO> GetExtensions(string extensionsFileOrPath);
        bool ShowCreateBcfFileDialog(string initialLookupDirectory);
        ResultDTO<ProjectDTO> AddBcfZip(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string bcfExtensionsPathOrFile, WorkflowHandlerNetInterface workflowHandler);
        ResultDTO<ProjectDTO> CreateBcfZip(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string bcfExtensionsPathOrFile, string pathToFile, WorkflowHandlerNetInterface workflowHandler);
        /// <summary>
        /// Create takes the target file path, Update takes a source string, and Add takes neither;
        /// all three return a ProjectDTO in ResultDTO.
        /// </summary>
        ResultDTO<ProjectDTO> UpdateBcfZip(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string source, WorkflowHandlerNetInterface workflowHandler);
        /// <summary>
        /// These two calls release state kept between calls: the currently locked BCF file and the
        /// temp directory.
        /// </summary>
        void UnlockCurrentlyLockedBcfFile();
        void DeleteTempDir();
    }
}
