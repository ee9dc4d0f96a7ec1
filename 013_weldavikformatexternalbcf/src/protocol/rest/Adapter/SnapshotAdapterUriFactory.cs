/*
 * Builds the BCF REST address of a viewpoint snapshot by plain string concatenation.
 */
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;

namespace weldavik.format.external.bcf.protocol.rest.Adapter {
    public class SnapshotAdapterUriFactory : ISnapshotAdapterUriFactory
    {
        public Uri CreateGetSnapshotUri(string serverUrl, string bcfVersion, string projectId, string topicId, string viewpointId)
        {
            return new Uri(createUriStringForSnapshotOfViewPoint(serverUrl, bcfVersion, projectId, topicId, viewpointId));
        }

        private string createUriStringForSnapshotOfViewPoint(string serverUrl, string bcfVersion, string projectId, string topicId, string viewpointId)
        {
            // Nothing is trimmed or escaped: for serverUrl "S", version "2.1" and ids "p", "t",
            // "v" the result is "S/bcf/2.1/projects/p/topics/t/viewpoints/v/snapshot".
            return  serverUrl + "/bcf/" + bcfVersion + "/projects/" + projectId + "/topics/" + topicId + "/viewpoints/" + viewpointId + "/snapshot";
        }
    }
}
