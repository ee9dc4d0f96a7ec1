using ReportViewerUI.Services.Interfaces;
using System.Collections.Generic;

namespace ReportViewerUI.Services
{
    public class CustomReportsProvider : ICustomReportsProvider
    {
        private string m_purpose;
        private IDirectoriesService m_directories;

        public CustomReportsProvider(string purpose, IDirectoriesService directories)
        {
            // The purpose must not be null, because GetPrefix calls EndsWith on it.
            m_purpose = purpose;
            m_directories = directories;
        }

        /// <summary>
        /// Purpose "ElpSbdCircuit" gives "custom_ElpSbdCircuit_", and "XWithoutVOB" gives
        /// "custom_X_".
        /// </summary>
        public string GetPrefix()
        {
            const string prefix = "custom_";
            string suffix = m_purpose;

            // the custom reports expects that they contain no hints, that the using of the "Purpose" would lead para mixing in searching
            // in this case using purposes with "WithoutVOB" postfix: conflicts between out of VOB reports and VOB reports
            if (m_purpose.EndsWith("WithoutVOB"))
            {
                // 10 is the length of "WithoutVOB", so both variants of a purpose share the same
                // custom files.
                suffix = m_purpose.Substring(0, m_purpose.Length - 10);
            }

            return prefix + suffix + "_";
        }

        public List<string> GetCustomFiles()
        {
            var prefix = GetPrefix();
            var searchPattern = GetSearchPattern(prefix);
            return GetMatchingFiles(searchPattern);
        }

        private string GetSearchPattern(string prefix)
        {
            // For example, "custom_ElpSbdCircuit_*.rpt".
            return prefix + "*" + ".rpt";
        }

        private List<string> GetMatchingFiles(string searchPattern)
        {
            return m_directories.FindAllMatchingFilesInResourcesProjectOrUser(searchPattern);
        }
    }
}
