/*
 * Topic-level actions, from updating parts of a topic to adding comments or viewpoints and
 * deleting it.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto
{
	public enum TopicActionDTO
	{
		update,
		updateBimSnippet,
		updateRelatedTopics,
		updateDocumentReferences,
		updateFiles,
		createComment,
		createViewpoint,
		deleteTopic
	}
}
