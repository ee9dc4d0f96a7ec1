/*
 * Lists the .dll files at the top level of the exe directory, then those in each direct subfolder
 * of its "plugins" folder, writing a blank line and the folder path before each.
 */
using BriroBex.Services.Intf.SysLog;
using System.Collections.Generic;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    class DllFilesInExeFolderSection : AbstractSection, FilesSectionInterface
    {
        private readonly weldavik.bridge.ILocalization m_localization;
        private readonly weldavik.bridge.IDirectories m_directories;

        internal DllFilesInExeFolderSection(weldavik.bridge.ILocalization localization, weldavik.bridge.IDirectories directories)
        {
            m_localization = localization;
            m_directories = directories;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "DllFilesInExeFolderSection"); }
        }

        internal override string LinkName
        {
            get { return "DLLEXEFiles"; }
        }

        public IList<string> GetFiles()
        {
            // Returns only the exe directory's own DLLs; the plugins subfolders that addContent
            // writes are not included.
            return getFilesWithExtension(m_directories.exeDirectory(), "dll");
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            listFiles(htmlWriter, m_directories.exeDirectory(), "dll");

            var exePath = Path.Combine(m_directories.exeDirectory(), "plugins");
            // A missing plugins folder throws here, after the exe directory listing has already
            // been written.
            var allDirectorys = Directory.EnumerateDirectories(exePath);
            foreach (var path in allDirectorys)
            {
                htmlWriter.WriteLine();
                htmlWriter.WriteLine(path);
                listFiles(htmlWriter, path, "dll");
            }
        }
    }
}
