/*
 * Writes the .ard files of every sys directory as a file listing, and through GetFiles returns the
 * same set as full paths.
 */
using System.Collections.Generic;
using System.IO;
using BriroBex.Services.Intf.SysLog;

namespace BriroBex.Impl.SysLog
{
    class ArdFilesSection : AbstractSection, FilesSectionInterface
    {
        private weldavik.bridge.ILocalization m_localization;
        private weldavik.bridge.IDirectories m_directories;

        internal ArdFilesSection(weldavik.bridge.ILocalization localization, weldavik.bridge.IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName
        {
            // Joins two localized strings with a space, the section label followed by a suffix.
            get { return $"{m_localization.localize("BriroBex", "ArdFilesSection")} {m_localization.localize("BriroBex", "InSysFolderSuffix")}"; }
        }

        internal override string LinkName
        {
            get { return "ARDFiles"; }
        }

        public IList<string> GetFiles()
        {
            return getFilesWithExtension(m_directories.sysDirectories(), "ard");
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            listFiles(htmlWriter, m_directories.sysDirectories(), "ard");
        }
    }
}
