/*
 * Contract for local storage of topics, comments and viewpoints. Save and remove each take a
 * single DTO, while load returns all topics of a project or all comments or viewpoints of a topic.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.csharp.Rest.LocalSave
{
	public interface ILocalSaveHandler
	{
		void SaveTopic(TopicDTO topic);
		List<TopicDTO> LoadTopics(ProjectDTO projectDTO);

		void SaveComment(CommentDTO comment);
		List<CommentDTO> LoadComments(TopicDTO topicDTO);

		void SaveViewPoint(ViewPointDTO viewPoint);
		List<ViewPointDTO> LoadViewPoints(TopicDTO topicDTO);

		void RemoveTopic(TopicDTO topic);
		void RemoveComment(CommentDTO comment);
		void RemoveViewPoint(ViewPointDTO viewPoint);
	}
}
