/*
 * Converts between the comment_actions array of an authorization JSON object and a list of
 * CommentActionDTO values. It renames the wire name delete to the enum name deleteComment on the
 * way in, and back again on the way out.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.protocol.rest
{
    public static class CommentActionParser
    {
        public static List<CommentActionDTO> ParseMany(JToken authorization)
        {

            if (authorization == null)
                return null;

            // A null list from the helper yields null rather than an empty list, as a null token
            // does.
            IList<string> actions = JsonHelper.JTokenToList(authorization.Value<JToken>("comment_actions"));
            if (actions == null)
                return null;

            // Enum.Parse is case-sensitive and throws for any name with no matching member.
            return actions.Select(s => s.Replace("delete", "deleteComment"))
                          .Select(action => (CommentActionDTO)Enum.Parse(typeof(CommentActionDTO), action))
                          .ToList();
        }

        public static JToken JsonToDTO(IList<CommentActionDTO> actions)
        {
            // An empty or null list produces null instead of an object holding an empty array.
            if (actions == null || actions.Count == 0)
                return null;

            JToken arr =
                JsonHelper.ListToJArray(
                    actions.Select(i => Enum.GetName(typeof(CommentActionDTO), i)).Select(s => s.Replace("deleteComment", "delete")).ToList());
            JObject obj = new JObject();
            obj.Add("comment_actions", arr);
            return obj;
        }
    }
}
