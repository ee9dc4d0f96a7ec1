/*
 * Lists a topic's viewpoints and posts a new one, addressed by project and topic ids, exchanging
 * strings.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IViewPointAdapter {

        string GetViewPoints(string serverURL, string bcfVersion, string projectId, string topicId);
        string PostViewPoint(string serverUrl, string bcfVersion, string viewPointAsJson, string projectId, string topicId);

    }
}
