/*
 * Topic-free project transport: both calls take a server URL and BCF version and return a string
 * for the caller to parse.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectAdapter {

        string GetProjects(string serverURL, string bcfVersion);
        string PutProject(string serverURL, string bcfVersion, string projectAsJson, string projectId);
    }
}
