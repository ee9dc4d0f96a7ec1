/*
 * Carries the host's settings into the starter, where the application name and version choose the
 * token and registry prefix.
 */
namespace weldavik.format.external.bimcollab
{
    public class InputDTO
    {
        public string LanguagesSourceDirectory { get; set; }
        public string AssembliesDirectoryPath { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
    }
}
