/*
 * Copies the update log file from the log directory into the report through listFileContent. When
 * the file does not exist, the section gets no content lines.
 */
using System.IO;
using weldavik.bridge;

namespace BriroBex.Impl.SysLog
{
    internal class UpdateLogSection : AbstractSection
    {
        private readonly ILocalization m_localization;
        private readonly IDirectories m_directories;

        internal UpdateLogSection(ILocalization localization, IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName { get { return m_localization.localize("BriroBex", "WebUpdateLogSection"); } }
        internal override string LinkName { get { return "WebUpdateLog"; } }

        internal override void addContent(StreamWriter htmlWriter)
        {
            string updateLogs = Path.Combine(m_directories.logDirectory(), "weldavik-update.log");
            // The existence check means a missing log silently leaves the section empty instead of
            // failing.
            if (File.Exists(updateLogs))
            {
                listFileContent(htmlWriter, updateLogs);
            }
        }

    }
}
