/*
 * Lists the .exe files at the top level of the exe directory, then those in each direct subfolder
 * of its "plugins" folder, with a blank line and the folder path before each.
 */
using System.IO;

namespace BriroBex.Impl.SysLog
{
    class ExeFilesSection : AbstractSection
    {
        private readonly weldavik.bridge.ILocalization m_localization;
        private readonly weldavik.bridge.IDirectories m_directories;

        internal ExeFilesSection(weldavik.bridge.ILocalization localization, weldavik.bridge.IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "ExeFilesSection"); }
        }

        internal override string LinkName
        {
            get { return "EXEFiles"; }
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            listFiles(htmlWriter, m_directories.exeDirectory(), @"exe");

            var exePath = Path.Combine(m_directories.exeDirectory(), "plugins");
            // Lists only direct subfolders of plugins; a missing plugins folder throws after the
            // exe directory listing has been written.
            var allDirectorys = Directory.EnumerateDirectories(exePath);
            foreach (var path in allDirectorys)
            {
                htmlWriter.WriteLine();
                htmlWriter.WriteLine(path);
                listFiles(htmlWriter, path, @"exe");
            }
        }
    }
}
