/*
 * Turns one extensions string into a ProjectExtensionsDTO for the given BCF version and parent
 * project, wrapped in ResultDTO.
 */
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectExtensionsParser {

        ResultDTO<ProjectExtensionsDTO> ParseSingle(string projectExtensionsAsJson, string bcfVersion, ProjectDTO parentProject);
    }
}
