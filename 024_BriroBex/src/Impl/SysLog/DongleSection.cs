/*
 * Copies WeldavikHwl.log from the first user directory into the report verbatim.
 */
using System.IO;

namespace BriroBex.Impl.SysLog
{
    class DongleSection : AbstractSection
    {
        private weldavik.bridge.ILocalization m_localization;
        private weldavik.bridge.IDirectories m_directories;

        internal DongleSection(weldavik.bridge.ILocalization localization, weldavik.bridge.IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "DongleSection"); }
        }

        internal override string LinkName
        {
            get { return "Dongle"; }
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            // Uses only index 0, so the directories list must hold at least one entry, and the log
            // file must exist there.
            var pathToFile = Path.Combine(m_directories.userDirectories()[0], "WeldavikHwl.log");
            listFileContent(htmlWriter, pathToFile);
        }
    }
}
