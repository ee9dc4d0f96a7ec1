/*
 * Bridges topics and markup. All TopicDTOs become pairs of markup and visualization infos, a
 * schema markup becomes a TopicDTO using its directory and version, and a markup file path is
 * deserialized.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IMarkupParser {

        ResultDTO<List<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>>> ParseAllTopicDTOs(IList<TopicDTO> allTopicDTOs);

        ResultDTO<TopicDTO> ParseSchemaMarkup(IMarkupWrapper schemaMarkup, string topicDirectory, string bcfVersion);

        IMarkupWrapper DeserializeMarkupFile(string pathToMarkupFile);
    }
}
