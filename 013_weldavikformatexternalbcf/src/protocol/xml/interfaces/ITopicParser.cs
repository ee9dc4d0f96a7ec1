/*
 * Converts topics between TopicDTO and schema ITopicWrapper, singly or as lists, and checks
 * whether a file under a topic's root directory is BCF-related.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface ITopicParser {

        IList<ITopicWrapper> ParseManyTopicDTOs(IList<TopicDTO> topicDTOs);
        ITopicWrapper ParseTopicDTO(TopicDTO topicDTO);

        TopicDTO ParseSchemaTopic(ITopicWrapper schemaTopic);

        bool IsBcfRelatedFile(string topicRootDirectory, string fullQualifiedFileName);
    }
}
