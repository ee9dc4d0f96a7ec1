/*
 * Builds the URI of one viewpoint's snapshot from the server URL, BCF version, and project, topic
 * and viewpoint ids.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ISnapshotAdapterUriFactory {

        Uri CreateGetSnapshotUri(string serverUrl, string bcfVersion, string projectId, string topicId, string viewpointId);

    }
}
