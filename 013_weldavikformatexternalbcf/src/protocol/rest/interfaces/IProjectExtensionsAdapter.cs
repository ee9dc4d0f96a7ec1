/*
 * Fetches one project's extensions as a string, addressed by server URL, BCF version and project
 * id.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectExtensionsAdapter {

        string GetProjectExtensions(string serverURL, string bcfVersion, string projectId);

    }
}
