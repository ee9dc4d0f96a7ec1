/*
 * Comment operations on DTOs for given server settings, each wrapped in a ResultDTO. saveComment
 * and DeleteComment take the comment before the settings, unlike the other two methods.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface ICommentHandler
	{
		ResultDTO<IList<CommentDTO>> getCommentDTOs(ServerSettingsDTO serverSettings, TopicDTO parentTopic);
		ResultDTO<CommentDTO> addComment(ServerSettingsDTO serverSettings, CommentDTO comment);
		ResultDTO<CommentDTO> saveComment(CommentDTO comment, ServerSettingsDTO serverSettings);
		ResultDTO<bool> DeleteComment(CommentDTO comment, ServerSettingsDTO serverSettings);
	}
}
