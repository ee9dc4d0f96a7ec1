/*
 * Converts viewpoints between JSON and ViewPointDTO. Reads take the BCF version and parent topic,
 * and two separate calls write a viewpoint as a string.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IViewPointParser {

        /// <summary>
        /// A snapshot handler is passed in with the list; no other call here takes one.
        /// </summary>
        ResultDTO<IList<ViewPointDTO>> ParseMany(string viewPointsAsJson, string bcfVersion, TopicDTO parentTopic, ISnapshotHandler snapshotHandler);
        ResultDTO<ViewPointDTO> ParseResponse(string response, string bcfVersion, TopicDTO parentTopic);
        string ParseToJson(ViewPointDTO viewPoint);
        string ParseSingleAllProperties(ViewPointDTO viewPoint);
        ViewPointDTO JsonToDTO(string json, TopicDTO topicDTO);

    }
}
