/*
 * Lists every file in the first user directory, both for the report and for FilesSectionInterface
 * callers.
 */
using weldavik.bridge;
using BriroBex.Services.Intf.SysLog;
using System.Collections.Generic;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    internal class UserFilesSection : AbstractSection, FilesSectionInterface
    {
        private ILocalization m_localization;
        private IDirectories m_directories;

        internal UserFilesSection(ILocalization localization, IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName { get { return m_localization.localize("BriroBex", "UserFilesSection"); } }
        internal override string LinkName { get { return "USERFiles"; } }

        public IList<string> GetFiles()
        {
            // Uses the same directory and "*" pattern as addContent, so the query and the report
            // cover the same files. Only the first entry of userDirectories() is read.
            return getFilesWithExtension(m_directories.userDirectories()[0], "*");
        }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            listFiles(htmlWriter, m_directories.userDirectories()[0], "*");
        }
    }
}
