/*
 * Raw topic transport for one project: list, create, replace and delete topics, with topic data
 * exchanged as strings.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ITopicAdapter {

        string GetTopics(string serverURL, string bcfVersion, string projectId);
        string PostTopic(string serverURL, string bcfVersion, string topicAsJson, string projectId);

        string PutTopic(string serverURL, string bcfVersion, string topicAsJson, string projectId, string topicId);
        /// <summary>
        /// Delete reports only success as a bool, with no response string.
        /// </summary>
        bool DeleteTopic(string serverURL, string bcfVersion, string projectId, string topicId);
    }
}
