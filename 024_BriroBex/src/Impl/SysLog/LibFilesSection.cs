/*
 * Builds the system-log section that lists the .lib files in the system directories. The title
 * joins two localized texts. addContent writes the listing through listFiles, and GetFiles returns
 * names from getFilesWithExtension. Both ask m_directories.sysDirectories() afresh on each call.
 */
using weldavik.bridge;
using BriroBex.Services.Intf.SysLog;
using System.Collections.Generic;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    /// <summary>
    /// Lists .lib files from every system directory; GetFiles returns the same list as the report.
    /// </summary>
    internal class LibFilesSection : AbstractSection, FilesSectionInterface
    {
        private ILocalization m_localization;
        private IDirectories m_directories;

        internal LibFilesSection(ILocalization localization, IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        /// <summary>
        /// The title is the localized section name, a space, then the localized suffix; both are
        /// looked up on every read.
        /// </summary>
        internal override string SectionName { get { return $"{m_localization.localize("BriroBex", "LibFilesSection")} {m_localization.localize("BriroBex", "InSysFolderSuffix")}"; } }
        internal override string LinkName { get { return "LIBFiles"; } }

        public IList<string> GetFiles()
        {
            // The extension is given without a dot, as in addContent; change both together or the
            // list and the report stop agreeing.
            return getFilesWithExtension(m_directories.sysDirectories(), "lib");
        }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            listFiles(htmlWriter, m_directories.sysDirectories(), "lib");
        }
    }
}
