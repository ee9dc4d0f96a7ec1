/*
 * Project-level actions: update, create a topic, create a document.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto
{
	public enum ProjectActionDTO
	{
		update,
		createTopic,
		createDocument
	}
}
