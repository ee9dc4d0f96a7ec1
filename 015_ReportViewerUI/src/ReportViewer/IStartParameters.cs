/*
 * Declares the start-up settings handed to the report viewer: the folders it reads from and writes
 * to, a profession string and a purpose string.
 */
namespace ReportViewer {
    public interface IStartParameters {
        string ConfigurationFolder { get; set; }
        string LocalizeFolder { get; set; }
        string Profession { get; set; }
        string ProjectFolder { get; set; }
        string Purpose { get; set; }
        string ResourcesFolder { get; set; }
        string[] UserFolders { get; set; }
        string WorkingFolder { get; set; }
    }
}
