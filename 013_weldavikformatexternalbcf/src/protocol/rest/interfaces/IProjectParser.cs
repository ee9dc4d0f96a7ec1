/*
 * Converts projects between JSON text and ProjectDTO. Lists and save responses are read with the
 * server address and BCF version, and ParseSingle writes one DTO as a string.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectParser {

        ResultDTO<IList<ProjectDTO>> ParseMany(string projectsJson, string serverAddress, string bcfVersion);
        string ParseSingle(ProjectDTO project);
        ResultDTO<ProjectDTO> ParseResponse(string postResponse, string serverAddress, string bcfVersion);
    }
}
