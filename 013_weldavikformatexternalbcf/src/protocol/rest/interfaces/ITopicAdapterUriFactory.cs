/*
 * Builds the URIs for the four topic requests. Listing and creating address a project, while
 * replacing and deleting also need the topic id.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ITopicAdapterUriFactory {

        Uri CreateGetTopicsUri(string serverUrl, string bcfVersion, string projectId);
        Uri CreatePostTopicUri(string serverUrl, string bcfVersion, string projectId);
        Uri CreatePutTopicUri(string serverUrl, string bcfVersion, string projectId, string topicId);
        Uri CreateDeleteTopicUri(string serverUrl, string bcfVersion, string projectId, string topicId);

    }
}
