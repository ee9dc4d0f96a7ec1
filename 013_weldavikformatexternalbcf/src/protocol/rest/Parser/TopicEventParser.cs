/*
 * Reads a JSON array of topic events into TopicEventDTOs. Each one is tagged with the parent
 * project's BCF version and holds its actions as parsed by EventActionParser.
 */
using weldavik.format.external.bcf.protocol.rest.DTOs;
using weldavik.format.external.bcf.protocol.rest.dto;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.protocol.rest.Parser
{
    public class TopicEventParser : AbstractParser
    {
        public IList<TopicEventDTO> ParseMany(string topicEventsAsJson, ProjectDTO parentProject)
        {
            return StringToJArray(topicEventsAsJson).
                Children().
                Select(topic => parseTopicEventFromJToken(topic, parentProject)).
                ToList();
        }

        private TopicEventDTO parseTopicEventFromJToken(JToken topicJObject, ProjectDTO parentProject)
        {
            string topicId = topicJObject.Value<string>("topic_guid");
            DateTime date = topicJObject.Value<DateTime>("date");
            string author = topicJObject.Value<string>("author");
            // The "as" cast gives null when "actions" is absent or not an array, and Events is
            // then null. Otherwise Events stays a deferred sequence.
            IEnumerable<EventActionDTO> actions = EventActionParser.ParseMany(topicJObject["actions"] as JArray);

            return new TopicEventDTO(parentProject.BcfVersion)
            {
                TopicId = topicId,
                Author = author,
                Date = date,
                Events = actions
            };
        }
    }
}
