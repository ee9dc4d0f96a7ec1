/*
 * Reads project extensions from a path into a ProjectExtensionsDTO wrapped in ResultDTO.
 */
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IProjectExtensionsParser {

        ResultDTO<ProjectExtensionsDTO> ParseExtensions(string path);
    }
}
