/*
 * Builds the request URIs for listing projects and for replacing one project, from server URL, BCF
 * version and project id.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectAdapterUriFactory {

        Uri CreateGetProjectsUri(string serverUrl, string bcfVersion);
        Uri CreatePutSingleProjectUri(string serverUrl, string bcfVersion, string projectId);

    }
}
