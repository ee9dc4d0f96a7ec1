/*
 * Copies WeldavikPmn.ini from the first ini directory into the report as it is.
 */
using System.IO;

namespace BriroBex.Impl.SysLog
{
    class WeldavikPmnIniSection : AbstractSection
    {
        private weldavik.bridge.ILocalization m_localization;
        private weldavik.bridge.IDirectories m_directories;

        internal WeldavikPmnIniSection(weldavik.bridge.ILocalization localization, weldavik.bridge.IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "WeldavikPmnIniSection"); }
        }

        internal override string LinkName
        {
            get { return "WeldavikPmn"; }
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            // Only index 0 is used; an empty directory list or a missing file makes this section
            // throw.
            var pathToFile = Path.Combine(m_directories.iniDirectories()[0], "WeldavikPmn.ini");
            listFileContent(htmlWriter, pathToFile);
        }
    }
}
