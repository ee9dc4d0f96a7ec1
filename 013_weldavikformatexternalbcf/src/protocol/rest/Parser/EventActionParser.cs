/*
 * Turns a JSON array of event actions into DTOs that carry each element's "type" and "value"
 * strings, with ParseMany mapping every element through ParseSingle.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
namespace weldavik.format.external.bcf.protocol.rest.Parser
{
   public static class EventActionParser
    {
        public static IEnumerable<DTOs.EventActionDTO> ParseMany(JArray eventActionsJArray)
        {
            if (eventActionsJArray == null)
            {
                return null;
            }
            // The Select is deferred, so elements are read only when the result is enumerated, and
            // they are read again on each enumeration.
            return eventActionsJArray.Children().
                Select(action => ParseSingle(action));
        }

        private static DTOs.EventActionDTO ParseSingle(JToken eventActionJObject)
        {
            string actionType = eventActionJObject.Value<string>("type");
            string actionValue = eventActionJObject.Value<string>("value");

            return new DTOs.EventActionDTO
            {
                Type = actionType,
                Value = actionValue
            };
        }
    }
}
