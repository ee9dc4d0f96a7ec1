/*
 * Maps a ProjectDTO to a schema project wrapper and a source string, and maps a project file plus
 * source back. It also reads extensions and tells whether a file under the project root is
 * BCF-related.
 */
using System;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {
    public interface IProjectParser {

        IProjectWrapper ParseProjectDTO(ProjectDTO projectDTO);
        String ParseSource(ProjectDTO projectDTO);
        ResultDTO<ProjectDTO> ParseProject(string projectFile, String source); 
        ResultDTO<ProjectExtensionsDTO> ParseExtensions(string path);
        bool IsBcfRelatedFile(string projectRootDirectory, string fullQualifiedFileName);
    }
}
