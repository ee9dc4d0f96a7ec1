/*
 * Maps the topic_actions array of an authorization object to TopicActionDTO values and back. The
 * wire name delete corresponds to the member deleteTopic, so both directions rewrite that text
 * around the enum conversion.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.utils;

namespace weldavik.format.external.bcf.protocol.rest
{
    public static class TopicActionParser
    {
        public static IList<TopicActionDTO> ParseMany(JToken authorizationToken)
        {
            if (authorizationToken == null)
            {
                return null;
            }

            IList<string> actions = JsonHelper.JTokenToList(authorizationToken.Value<JToken>("topic_actions"));
            if (actions == null)
            {
                return null;
            }

            // Replace works on substrings, so any action text containing delete is rewritten
            // before Enum.Parse. Enum.Parse is case-sensitive here, so an unknown or differently
            // cased name throws.
            return actions
                .Select(s => s.Replace("delete", "deleteTopic"))
                .Select(action => (TopicActionDTO)System.Enum.Parse(typeof(TopicActionDTO), action))
                .ToList();
        }

        /// <summary>
        /// Null and empty lists both give null rather than an empty array. Otherwise the names are
        /// wrapped in an object, so a list holding deleteTopic becomes
        /// {"topic_actions":["delete"]}.
        /// </summary>
        public static JToken JsonToDTO(IList<TopicActionDTO> actions)
        {
            if (actions == null || actions.Count == 0)
            {
                return null;
            }
            JToken actionsArray = JsonHelper.ListToJArray(
                actions
                    .Select(i => System.Enum.GetName(typeof(TopicActionDTO), i))
                    .Select(s => s.Replace("deleteTopic", "delete"))
                    .ToList());

            JObject result = new JObject();
            result.Add("topic_actions", actionsArray);
            return result;
        }
    }
}
