/*
 * Turns a positional argument array into named settings: the constructor reads fixed indexes 1
 * through 8 into settable properties and splits one of them into a list of folders.
 */
namespace ReportViewer
{
    public class StartParameters : IStartParameters
    {
        #region Constructor

        public StartParameters(string[] args)
        {
            // Index 0 is never read, so args needs at least nine elements; a shorter array throws
            // IndexOutOfRangeException partway through the constructor.
            Purpose           = args[1];
            Profession        = args[2];
            ProjectFolder     = args[3];
            // Semicolon-separated list; empty entries ("a;;b", "a;") are dropped.
            UserFolders       = args[4].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            ConfigurationFolder = args[5];
            ResourcesFolder   = args[6];
            LocalizeFolder    = args[7];
            WorkingFolder     = args[8];
        }

        #endregion

        public string   Purpose             { get; set; }
        public string   Profession          { get; set; }
        public string   ProjectFolder       { get; set; }
        public string[] UserFolders         { get; set; }
        public string   ConfigurationFolder { get; set; }
        public string   ResourcesFolder     { get; set; }
        public string   LocalizeFolder      { get; set; }
        public string   WorkingFolder       { get; set; }
    }
}
