/*
 * Lists, creates, updates and deletes the topics of a project. Create and update first serialize
 * the topic with the parser and return null if that yields nothing. They then send the JSON
 * through CallAdapter and parse the server's reply into a TopicDTO tied to the same parent
 * project. Empty or non-string replies also give null rather than a ResultDTO.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class TopicHandler : AbstractHandler, ITopicHandler
    {
        #region Constructrors

        private ITopicAdapter adapter;

        private ITopicParser parser;

        public TopicHandler(ITopicAdapter topicAdapter, ITopicParser topicParser, IAuthenticationHandler authenticationHandler) : base(authenticationHandler)
        {
            adapter = topicAdapter;
            parser = topicParser;
        }

        #endregion

        #region ITopicHandler Members

        public ResultDTO<IList<TopicDTO>> getTopicDTOs(ServerSettingsDTO serverSettings, ProjectDTO parentProject)
        {
            string topicsAsJson = CallAdapter(() =>
            {
                return adapter.GetTopics(serverSettings.BcfURL, parentProject.BcfVersion, parentProject.Id);
            }, serverSettings) as string;
            
            //If null or empty no topics are present on the server
            if (String.IsNullOrWhiteSpace(topicsAsJson))
                return null;
            // Topics are read per project, using the project's BCF version.
            return parser.ParseMany(topicsAsJson, parentProject.BcfVersion, parentProject);
        }

        public ResultDTO<TopicDTO> addTopic(TopicDTO topic, ServerSettingsDTO serverSettings)
        {
            string topicAsJson = parser.ParseSingle(topic);
            if (String.IsNullOrWhiteSpace(topicAsJson))
                return null;

            string postResponse = CallAdapter(() =>
            {
                // POST creates the topic under the parent project; no topic id is sent.
                return adapter.PostTopic(serverSettings.BcfURL, topic.BcfVersion, topicAsJson, topic.ParentProject.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(postResponse))
                return null;
            // The server's reply, not the submitted topic, becomes the result.
            return parser.ParseResponse(postResponse, topic.BcfVersion, topic.ParentProject);
        }

        public ResultDTO<TopicDTO> saveTopic(TopicDTO topic, ServerSettingsDTO serverSettings)
        {
            string topicAsJson = parser.ParseSingle(topic);
            if (String.IsNullOrWhiteSpace(topicAsJson))
                return null;

            string putResponse = CallAdapter(() =>
            {
                // PUT addresses the existing topic by its id within the parent project.
                return adapter.PutTopic(serverSettings.BcfURL, topic.BcfVersion, topicAsJson, topic.ParentProject.Id, topic.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(putResponse))
                return null;
            return parser.ParseResponse(putResponse, topic.BcfVersion, topic.ParentProject);
        }

        public ResultDTO<bool> DeleteTopic(TopicDTO topic, ServerSettingsDTO serverSettings)
        {
            CallAdapter(() =>
            {
                // The adapter's return value is discarded; Result is true whenever control gets
                // past CallAdapter.
                return adapter.DeleteTopic(serverSettings.BcfURL, topic.BcfVersion, topic.ParentProject.Id, topic.Id);
            }, serverSettings);
            return new ResultDTO<bool>() { Result = true };
        }

        #endregion
    }
}
