/*
 * Converts topics between JSON and TopicDTO. ParseMany and ParseResponse take a version and parent
 * project, while ParseSingle and DTOToJson write a string.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ITopicParser {

        ResultDTO<IList<TopicDTO>> ParseMany(string topicsAsJson, string bcfVersion, ProjectDTO parentProject);
        string ParseSingle(TopicDTO topic);
        string DTOToJson(TopicDTO topic);
        ResultDTO<TopicDTO> ParseResponse(string postResponse, string bcfVersion, ProjectDTO parentProject);
        /// <summary>
        /// JsonToDTO returns a bare TopicDTO, with no ResultDTO wrapper and no version argument.
        /// </summary>
        TopicDTO JsonToDTO(string topicAsJson, ProjectDTO parentProject);
    }
}
