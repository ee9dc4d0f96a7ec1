/*
 * Fetches a viewpoint's snapshot as raw bytes, addressed by project, topic and viewpoint ids.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ISnapshotAdapter {

        byte[] GetSnapshot(string serverURL, string bcfVersion, string projectId, string topicId, string viewpointId);
    }
}
