/*
 * Builds the URIs for listing a topic's viewpoints and for posting one, from server URL, BCF
 * version, project and topic ids.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IViewPointAdapterUriFactory {

        Uri CreateGetViewPointsUri(string serverUrl, string bcfVersion, string projectId, string topicId);
        Uri CreatePostViewPointUri(string serverURL, string bcfVersion, string projectId, string topicId);
    }
}
