/*
 * Raw REST comment calls for a server, version, project and topic. Get, post and put exchange JSON
 * strings, and delete reports success as a bool.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface ICommentAdapter
	{
		string GetComments(string serverURL, string bcfVersion, string projectId, string topicId);
		string PostComment(string serverURL, string bcfVersion, string commentAsJson, string projectId, string topicId);
		string PutComment(string serverURL, string bcfVersion, string commentAsJson, string projectId, string topicId, string commentId);
		bool DeleteComment(string serverURL, string bcfVersion, string projectId, string topicId, string commentId);
	}
}
