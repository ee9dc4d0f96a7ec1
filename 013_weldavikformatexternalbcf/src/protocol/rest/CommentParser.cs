/*
 * Converts BCF comments between server JSON and CommentDTO objects in both directions. Incoming
 * JSON is read by GenerateCommentFromJson and then tied to the given parent topic. The list and
 * single-response paths hand each token to TryParseMany or TryParseResponse from AbstractParser,
 * while JsonToDTO parses a raw string itself. Outgoing JSON is built in layers: first the comment
 * text, then the optional viewpoint and reply links, and, for ParseSingleAllProperties only, the
 * identity, audit, topic and authorization fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.utils;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class CommentParser : AbstractParser, ICommentParser
    {
        /// <summary>
        /// The lambda captures bcfVersion and parentTopic, so TryParseMany only has to supply one
        /// JToken at a time; "Comment" is the label passed along with it.
        /// </summary>
        public ResultDTO<IList<CommentDTO>> ParseMany(string commentsAsJson, 
            string bcfVersion,
            TopicDTO parentTopic)
        {
            ThrowArgumentNullExceptionIfParameterNull(commentsAsJson, "commentsAsJson");

            Func<JToken, CommentDTO> parserFunction = (token) => 
                ParseCommentFromJToken(token, bcfVersion, parentTopic);

            return TryParseMany(parserFunction, commentsAsJson, "Comment");
        }

        /// <summary>
        /// Builds the smaller body holding only comment, viewpoint_guid and reply_to_comment_guid;
        /// guid, date, author and the other audit fields are left out, and ParseSingleAllProperties
        /// adds them.
        /// </summary>
        public string ParseSingle(CommentDTO comment)
        {
            ThrowArgumentNullExceptionIfParameterNull(comment, "comment");

            return GetJObjectWithPropertiesForRestGet(comment).ToString();
        }

        /// <summary>
        /// Starts from the same object ParseSingle builds and then appends the remaining fields, so
        /// both outputs begin with the same keys in the same order.
        /// </summary>
        public string ParseSingleAllProperties(CommentDTO comment)
        {
            ThrowArgumentNullExceptionIfParameterNull(comment, "comment");

            JObject commentJson = GetJObjectWithPropertiesForRestGet(comment);

            commentJson = AddOtherProperties(comment, commentJson);

            return commentJson.ToString();
        }

        private JObject GetJObjectWithPropertiesForRestGet(CommentDTO comment)
        {
            JObject commentJson = GetJObjectWithMandatoryProperties(comment);
            commentJson = AddNotMandatoryProperties(comment, commentJson);

            return commentJson;
        }

        /// <summary>
        /// The comment key is always written, even when comment.Comment is null, unlike the keys
        /// added later through AddIfNotNull.
        /// </summary>
        private JObject GetJObjectWithMandatoryProperties(CommentDTO comment)
        {
            JObject commentJson = new JObject();

            commentJson.Add("comment", comment.Comment);

            return commentJson;
        }

        private JObject AddNotMandatoryProperties(CommentDTO comment, JObject commentJson)
        {
            JsonHelper.AddIfNotNull(commentJson, "viewpoint_guid", comment.ViewPointId);
            JsonHelper.AddIfNotNull(commentJson, "reply_to_comment_guid", comment.ReplyToCommentId);
            return commentJson;
        }

        /// <summary>
        /// Reads comment.ParentTopic.Id, so ParentTopic must be set or this throws a
        /// NullReferenceException. Actions are converted by CommentActionParser.JsonToDTO and
        /// written under authorization.
        /// </summary>
        private JObject AddOtherProperties(CommentDTO comment, JObject commentJson)
        {
            JsonHelper.AddIfNotNull(commentJson, "guid", comment.Id);
            JsonHelper.AddIfNotNull(commentJson, "date", comment.CreationDate);
            JsonHelper.AddIfNotNull(commentJson, "author", comment.CreationAuthor);
            JsonHelper.AddIfNotNull(commentJson, "modified_date", comment.ModificationDate);
            JsonHelper.AddIfNotNull(commentJson, "modified_author", comment.ModificationAuthor);
            JsonHelper.AddIfNotNull(commentJson, "topic_guid", comment.ParentTopic.Id);
            JsonHelper.AddIfNotNull(commentJson, "authorization", CommentActionParser.JsonToDTO(comment.Actions));

            return commentJson;
        }

        /// <summary>
        /// Unlike ParseMany, there is no null check on postResponse here; the string goes straight
        /// to TryParseResponse.
        /// </summary>
        public ResultDTO<CommentDTO> ParseResponse(string postResponse,
            string bcfVersion, TopicDTO parentTopic)
        {
            Func<JToken, CommentDTO> parserFunction = (token) =>
                ParseCommentFromJToken(token, bcfVersion, parentTopic);

            return TryParseResponse(parserFunction, postResponse, "Comment");
        }

        /// <summary>
        /// The parent topic is assigned after construction because GenerateCommentFromJson is
        /// shared with JsonToDTO, which takes its topic and version from a TopicDTO instead.
        /// </summary>
        private CommentDTO ParseCommentFromJToken(JToken commentJObject, 
            string bcfVersion, TopicDTO parentTopic)
        {
           CommentDTO comment = GenerateCommentFromJson(commentJObject, bcfVersion);
           comment.ParentTopic = parentTopic;
           return comment;
        }

        /// <summary>
        /// Each field is read by key with Value&lt;T&gt;. Only modified_date goes through
        /// JsonHelper.GetDateTimeOrNull instead of Value&lt;DateTime&gt;, which date uses. The
        /// authorization sub-object is passed whole to CommentActionParser.ParseMany.
        /// </summary>
        private CommentDTO GenerateCommentFromJson(JToken commentToken, string bcfVersion)
        {
            var commentId = commentToken.Value<string>("guid");
            var creationDate = commentToken.Value<DateTime>("date");
            var creationAuthor = commentToken.Value<string>("author");
            var commentText = commentToken.Value<string>("comment");
            var modificationDate = JsonHelper.GetDateTimeOrNull(commentToken, "modified_date");
            var modificationAuthor = commentToken.Value<string>("modified_author");
            var viewpointId = commentToken.Value<string>("viewpoint_guid");
            var replyToCommentId = commentToken.Value<string>("reply_to_comment_guid");
            var authorization = commentToken.Value<JToken>("authorization");

            return new CommentDTO(bcfVersion)
            {
                Id = commentId,
                CreationDate = creationDate,
                CreationAuthor = creationAuthor,
                Comment = commentText,
                ModificationDate = modificationDate,
                ModificationAuthor = modificationAuthor,
                ViewPointId = viewpointId,
                ReplyToCommentId = replyToCommentId,
                Actions = CommentActionParser.ParseMany(authorization)
            };
        }

        /// <summary>
        /// Parses one comment without the ResultDTO wrapper, so malformed JSON, or a top-level
        /// value that is not an object, surfaces as an exception from JObject.Parse rather than as
        /// an ErrorDTO. The BCF version is taken from topicDTO.BcfVersion.
        /// </summary>
        public CommentDTO JsonToDTO(string commentJson, TopicDTO topicDTO)
        {
            if (commentJson == null)
            {
                throw new ArgumentNullException("commentJson");
            }

            if (topicDTO == null)
            {
                throw new ArgumentNullException("topicDTO");
            }

            JObject json = JObject.Parse(commentJson);
            CommentDTO comment = GenerateCommentFromJson(json, 
                topicDTO.BcfVersion);
            comment.ParentTopic = topicDTO;

            return comment;
        }
    }
}
