/*
 * Converts BCF topics between JSON and TopicDTO in both directions. For reading, ParseMany and
 * ParseResponse pass ParseTopicFromJToken as a delegate to the base class's TryParseMany and
 * TryParseResponse, and JsonToDTO calls it directly on a parsed object. For writing, a JObject is
 * built in layers: first a required "title", then optional fields added only when they are not
 * null, and for DTOToJson also the identity, date and authorization fields. ParseSingle stops
 * after the optional fields.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.utils;
using Newtonsoft.Json.Linq;
using System;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest{
	public class TopicParser : AbstractParser, ITopicParser{

		public ResultDTO<IList<TopicDTO>> ParseMany(string topicsAsJson, string bcfVersion, ProjectDTO parentProject){
			ThrowArgumentNullExceptionIfParameterNull(topicsAsJson, "topicsAsJson");
			// The delegate captures bcfVersion and parentProject, so every array element is parsed
			// with the same version and linked to the same project.
			Func<JToken, TopicDTO> parseMethod = delegate(JToken token) {
				return ParseTopicFromJToken(token, bcfVersion, parentProject);
			};

			return TryParseMany(parseMethod, topicsAsJson, "Topic");
		}

		/// <summary>
		/// Emits only the client-settable fields; unlike DTOToJson it leaves out guid, creation and
		/// modification data, authorization and server_assigned_id.
		/// </summary>
		public string ParseSingle(TopicDTO topic){
			ThrowArgumentNullExceptionIfParameterNull(topic, "topic");
			JObject topicJson = GetJObjectWithPropertiesForRestGet(topic);
			return topicJson.ToString();
		}

		public string DTOToJson(TopicDTO topic){
			ThrowArgumentNullExceptionIfParameterNull(topic, "topic");
			JObject topicJson = GetJObjectWithPropertiesForRestGet(topic);
			topicJson = AddOtherProperties(topic, topicJson);
			return topicJson.ToString();
		}

		private JObject GetJObjectWithPropertiesForRestGet(TopicDTO topic){
			JObject topicJson = GetJObjectWithMandatoryProperties(topic);
			topicJson = AddNotMandatoryProperties(topic, topicJson);
			return topicJson;
		}

		private JObject GetJObjectWithMandatoryProperties(TopicDTO topic){
			JObject jsonObject = new JObject();
			// Title is added unconditionally, unlike the optional fields added after it.
			jsonObject.Add("title", topic.Title);
			return jsonObject;
		}

		private JObject AddNotMandatoryProperties(TopicDTO topic, JObject topicJson){
			topicJson.AddIfNotNull("topic_type", topic.Type);
			topicJson.AddIfNotNull("topic_status", topic.Status);
			topicJson.AddIfNotNull("reference_links", topic.ReferenceLinks.ListToJArray());
			topicJson.AddIfNotNull("priority", topic.Priority);
			topicJson.AddIfNotNull("labels", topic.Labels.ListToJArray());
			topicJson.AddIfNotNull("assigned_to", topic.AssignedTo);
			topicJson.AddIfNotNull("stage", topic.Stage);
			topicJson.AddIfNotNull("description", topic.Description);
			topicJson.AddIfNotNull("due_date", topic.DueDate);
			return topicJson;
		}

		private JObject AddOtherProperties(TopicDTO topic, JObject topicJson){
			topicJson.AddIfNotNull("guid", topic.Id);
			topicJson.AddIfNotNull("creation_date", topic.CreationDate);
			topicJson.AddIfNotNull("creation_author", topic.CreationAuthor);
			topicJson.AddIfNotNull("modified_date", topic.ModifiedDate);
			topicJson.AddIfNotNull("modified_author", topic.ModifiedAuthor);
			// The topic's actions are converted through TopicActionParser and written under
			// "authorization", the same key ParseTopicFromJToken reads them from.
			topicJson.AddIfNotNull("authorization", TopicActionParser.JsonToDTO(topic.Actions));
			topicJson.AddIfNotNull("server_assigned_id", topic.ServerAssignedId);
			return topicJson;
		}

		public ResultDTO<TopicDTO> ParseResponse(string postResponse, string bcfVersion, ProjectDTO parentProject){
			// Parses a single server response with the same topic mapping that is used for lists.
			Func<JToken, TopicDTO> parseMethod = delegate(JToken token) {
				return ParseTopicFromJToken(token, bcfVersion, parentProject);
			};

			return TryParseResponse(parseMethod, postResponse, "Topic");
		}

		/// <summary>
		/// Missing string fields come back null. modified_date and due_date go through
		/// GetDateTimeOrNull so they can stay unset, while creation_date is read as a non-nullable
		/// DateTime.
		/// </summary>
		private TopicDTO ParseTopicFromJToken(JToken topicJObject, string bcfVersion, ProjectDTO parentProject){
			string id = topicJObject.Value<string>("guid");
			string title = topicJObject.Value<string>("title");
			string description = topicJObject.Value<string>("description");
			string type = topicJObject.Value<string>("topic_type");
			string status = topicJObject.Value<string>("topic_status");
			DateTime creationDate = topicJObject.Value<DateTime>("creation_date");
			string creationAuthor = topicJObject.Value<string>("creation_author");
			string assignedTo = topicJObject.Value<string>("assigned_to");
			string stage = topicJObject.Value<string>("stage");
			IList<string> labels = topicJObject["labels"].JTokenToList();
			IList<string> referenceLinks = topicJObject["reference_links"].JTokenToList();
			string priority = topicJObject.Value<string>("priority");
			DateTime? modifiedDate = topicJObject.GetDateTimeOrNull("modified_date");
			string modifiedAuthor = topicJObject.Value<string>("modified_author");
			DateTime? dueDate = topicJObject.GetDateTimeOrNull("due_date");
			// Value<JToken> hands the raw "authorization" token to TopicActionParser; the token is
			// null when the key is absent.
			IList<TopicActionDTO> topicActions = TopicActionParser.ParseMany(topicJObject.Value<JToken>("authorization"));
			string serverAssignedId = topicJObject.Value<string>("server_assigned_id");
			return new TopicDTO (bcfVersion)
			{
				ParentProject = parentProject,
				Id = id,
				Title = title,
				Description = description,
				Type = type,
				Status = status,
				CreationDate = creationDate,
				CreationAuthor = creationAuthor,
				AssignedTo = assignedTo,
				Stage = stage,
				Labels = labels,
				ReferenceLinks = referenceLinks,
				Priority = priority,
				ModifiedDate = modifiedDate,
				ModifiedAuthor = modifiedAuthor,
				DueDate = dueDate,
				Actions = topicActions,
				ServerAssignedId = serverAssignedId
			};
		}

		/// <summary>
		/// Unlike ParseMany, this takes the BCF version from the project itself and checks both
		/// arguments before parsing. JObject.Parse throws on malformed JSON.
		/// </summary>
		public TopicDTO JsonToDTO(String topicJson, ProjectDTO projectDTO)
		{
			if (topicJson == null)
			{
				throw new ArgumentNullException("topicJson");
			}
			if (projectDTO == null)
			{
				throw new ArgumentNullException("projectDTO");
			}

			JObject json = JObject.Parse(topicJson);
			return ParseTopicFromJToken(json, projectDTO.BcfVersion, projectDTO);
		}
	}
}
