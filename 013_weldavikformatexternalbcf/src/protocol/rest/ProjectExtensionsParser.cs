/*
 * Reads a project's extensions document from server JSON into a ProjectExtensionsDTO. ParseSingle
 * wraps the whole read, so any exception becomes an ErrorDTO. ParseProjectExtensionsFromJToken
 * reads each string list by key through ParseArray and JsonHelper.JTokenToList, and takes the
 * project, topic and comment action lists from the same object. The BCF version string decides
 * which key holds the users and whether stages are read at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.utils;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class ProjectExtensionsParser : AbstractParser, IProjectExtensionsParser
    {

        /// <summary>
        /// On failure Result is never assigned and only Error is filled, so no partially read DTO
        /// is returned.
        /// </summary>
        public ResultDTO<ProjectExtensionsDTO> ParseSingle(string projectExtensionsAsJson, 
            string bcfVersion, ProjectDTO parentProject)
        {
            ResultDTO<ProjectExtensionsDTO> result = new ResultDTO<ProjectExtensionsDTO>();
            try
            {
                JToken projectExtensionsJToken = StringToJToken(projectExtensionsAsJson);
                result.Result = ParseProjectExtensionsFromJToken(projectExtensionsJToken, bcfVersion);
            }
            catch (Exception ex)
            {
                result.Error = GetErrorDTO("Could not parse ProjectExtensions from server", ex, ErrorDTO.ErrorType.Json);
            }

            return result;
        }

        private ProjectExtensionsDTO ParseProjectExtensionsFromJToken(JToken projectExtensionsObject, string bcfVersion)
        {
            IList<string> topicTypes = ParseTopicTypes(projectExtensionsObject);
            IList<string> topicStatuses = ParseTopicStatuses(projectExtensionsObject);
            IList<string> topicLabels = ParseTopicLabels(projectExtensionsObject);
            IList<string> snippetTypes = ParseSnippetTypes(projectExtensionsObject);
            IList<string> priorities = ParsePriorities(projectExtensionsObject);
            IList<string> users = ParseUserIdTypes(projectExtensionsObject, bcfVersion);
            // Stages start as an empty list rather than null, so versions the check below rejects
            // get an empty collection.
            IList<string> stages = new List<string>();

            if (IsVersionHigherThan2_1(bcfVersion))
            {
                stages = ParseStages(projectExtensionsObject);
            }

            // The extensions object itself is passed where the action parsers take an
            // authorization token, so project_actions, topic_actions and comment_actions are read
            // from its top level.
            IList<ProjectActionDTO> projectActions = ProjectActionParser.ParseMany(projectExtensionsObject);
            IList<TopicActionDTO> topicActions = TopicActionParser.ParseMany(projectExtensionsObject);
            IList<CommentActionDTO> commentActions = CommentActionParser.ParseMany(projectExtensionsObject);

            return new ProjectExtensionsDTO(bcfVersion)
            {
                TopicTypes = topicTypes,
                TopicStatuses = topicStatuses,
                TopicLabels = topicLabels,
                SnippetTypes = snippetTypes,
                Priorities = priorities,
                Users = users,
                Stages = stages,
                ProjectActions = projectActions,
                TopicActions = topicActions,
                CommentActions = commentActions
            };
        }
        
        /// <summary>
        /// Compares with System.Version, so 2.1 and 3.0 qualify and 2.0 does not; 2.1.0 also
        /// qualifies because an unset build number sorts below zero. A null or a string Version
        /// cannot parse, such as 3 with no minor part, is caught and counts as older.
        /// </summary>
        private bool IsVersionHigherThan2_1(string bcfVersion)
        {
            try
            {
                Version version = new System.Version(bcfVersion);
                Version version2_1 = new System.Version("2.1");

                return version >= version2_1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private IList<string> ParseTopicTypes(JToken projectExtensionsJson)
        {
            return ParseArray(projectExtensionsJson, "topic_type");
        }

        private IList<string> ParseTopicStatuses(JToken projectExtensionsJson)
        {
            return ParseArray(projectExtensionsJson, "topic_status");
        }

        private IList<string> ParseTopicLabels(JToken projectExtensionsJson)
        {
            return ParseArray(projectExtensionsJson, "topic_label");
        }

        private IList<string> ParseSnippetTypes(JToken projectExtensionsJson)
        {
            return ParseArray(projectExtensionsJson, "snippet_type");
        }

        private IList<string> ParsePriorities(JToken projectExtensionsJson)
        {
            return ParseArray(projectExtensionsJson, "priority");
        }

        /// <summary>
        /// Uses an exact string comparison rather than IsVersionHigherThan2_1. Only the text 2.1
        /// reads user_id_type; every other version, including 2.1.0 and 3.0, reads users.
        /// </summary>
        private IList<string> ParseUserIdTypes(JToken projectExtensionsJson, string bcfVersion)
        {
            if( bcfVersion == "2.1")
            {
                return ParseArray(projectExtensionsJson, "user_id_type");
            }

            return ParseArray(projectExtensionsJson, "users");

        }

        private IList<string> ParseStages(JToken projectExtensionsJson)
        {
            return ParseArray(projectExtensionsJson, "stage");
        }
        
        /// <summary>
        /// The indexer yields null when the key is absent, and that null is passed to
        /// JsonHelper.JTokenToList as is.
        /// </summary>
        private IList<string> ParseArray(JToken projectExtensionsJson, string name)
        {
            return JsonHelper.JTokenToList(projectExtensionsJson[name]);
        }
    }
}
