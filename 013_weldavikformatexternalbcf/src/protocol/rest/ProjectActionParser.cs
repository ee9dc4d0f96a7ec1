/*
 * Turns the project_actions array inside an authorization object into ProjectActionDTO values,
 * matching names without regard to case; null input or a missing array gives null rather than an
 * empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.utils;

namespace weldavik.format.external.bcf.protocol.rest
{
    public static class ProjectActionParser
    {
        public static IList<ProjectActionDTO> ParseMany(JToken authorizationToken)
        {
            if (authorizationToken == null)
            {
                return null;
            }

            IList<string> actions = JsonHelper.JTokenToList(authorizationToken.Value<JToken>("project_actions"));

            if (actions == null)
            {
                return null;
            }

            // Enum.Parse throws ArgumentException for a name with no matching member, so a single
            // unknown action fails the whole call.
            return actions
                .Select(action => (ProjectActionDTO)System.Enum.Parse(typeof(ProjectActionDTO), action, true))
                .ToList();
        }
    }
}
