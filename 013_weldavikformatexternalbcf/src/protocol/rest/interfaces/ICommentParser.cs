/*
 * Converts between comment JSON and DTOs. It parses lists and post responses for a version and
 * parent topic, and serializes one comment in two forms, one of them covering all properties.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface ICommentParser
	{
		ResultDTO<IList<CommentDTO>> ParseMany(string commentsAsJson, string bcfVersion, TopicDTO parentTopic);
		string ParseSingle(CommentDTO comment);
		string ParseSingleAllProperties(CommentDTO comment);
		ResultDTO<CommentDTO> ParseResponse(string postResponse, string bcfVersion, TopicDTO parentTopic);
		CommentDTO JsonToDTO(string json, TopicDTO parentTopic);
	}
}
