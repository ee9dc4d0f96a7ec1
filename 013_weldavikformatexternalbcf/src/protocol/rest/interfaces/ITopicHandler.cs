/*
 * Topic operations against a server: list a project's topics, add, save and delete one. Each call
 * takes the server settings and returns its result wrapped in ResultDTO.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ITopicHandler {

        ResultDTO<IList<TopicDTO>> getTopicDTOs(ServerSettingsDTO serverSettings, ProjectDTO parentProject);
        ResultDTO<TopicDTO> addTopic(TopicDTO topic, ServerSettingsDTO serverSettings);
        ResultDTO<TopicDTO> saveTopic(TopicDTO topic, ServerSettingsDTO serverSettings);
        ResultDTO<bool> DeleteTopic(TopicDTO topic, ServerSettingsDTO serverSettings);

    }
}
