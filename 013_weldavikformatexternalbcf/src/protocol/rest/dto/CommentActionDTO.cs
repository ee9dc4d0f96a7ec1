/*
 * Actions a comment allows: updating it or deleting it.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto
{
	public enum CommentActionDTO
	{
		update,
		deleteComment
	}
}
