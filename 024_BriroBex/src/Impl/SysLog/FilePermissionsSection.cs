/*
 * A system log section that writes, for the exe folder and then the system, ini and user folders
 * in that order, each folder path followed by the output of icacls run on it through cmd.exe.
 */
using ClrLib.Interfaces;
using weldavik.bridge;
using System.Collections.Generic;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    /// <summary>
    /// Writes the access rights (icacls) of the exe folder and of the system, ini and user folders,
    /// each after its path.
    /// </summary>
    internal class FilePermissionsSection : AbstractSection
    {
        private ILocalization m_localization;
        private IDirectories m_directories;
        private IProcessStarter processStarter;

        internal FilePermissionsSection(ILocalization localization, IDirectories directories, IProcessStarter processStarter)
        {
            m_localization = localization;
            m_directories = directories;
            this.processStarter = processStarter;
        }

        /// <summary>
        /// The title is localized, while LinkName stays a fixed string.
        /// </summary>
        internal override string SectionName { get { return m_localization.localize("BriroBex", "FilePermissionsSection"); } }
        internal override string LinkName { get { return "FilePermissions"; } }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            // The exe folder always comes first; a folder that appears in several lists is written
            // each time.
            var folders = new List<string> { m_directories.exeDirectory() };
            folders.AddRange(m_directories.sysDirectories());
            folders.AddRange(m_directories.iniDirectories());
            folders.AddRange(m_directories.userDirectories());
            foreach (var folder in folders)
            {
                htmlWriter.WriteLine(folder);
                // The path is quoted so a folder with spaces reaches icacls as one argument; the
                // output follows its path line.
                htmlWriter.WriteLine(processStarter.StartAndReturnOutput("cmd.exe", "/c icacls \"" + folder + "\""));
            }
        }
    }
}
