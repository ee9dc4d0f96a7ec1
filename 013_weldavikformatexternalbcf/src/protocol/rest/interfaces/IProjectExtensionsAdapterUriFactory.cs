/*
 * Builds the URI for reading one project's extensions from the server URL, BCF version and project
 * id.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectExtensionsAdapterUriFactory {

        Uri CreateGetProjectExtensionsUri(string serverUrl, string bcfVersion, string projectId);

    }
}
