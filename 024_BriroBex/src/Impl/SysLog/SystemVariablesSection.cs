/*
 * Writes the system directory, the desktop path and the start menu path with localized labels.
 * After a blank line, it writes every process environment variable as an indented "name = value"
 * line.
 */
using weldavik.bridge;
using System;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    internal class SystemVariablesSection : AbstractSection
    {
        private ILocalization m_localization;

        internal SystemVariablesSection(ILocalization localization)
        {
            m_localization = localization;
        }

        internal override string SectionName { get { return m_localization.localize("BriroBex", "SystemVariablesSection"); } }
        internal override string LinkName { get { return "SystemVariables"; } }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            htmlWriter.WriteLine(String.Format("Windows\\System\t= {0}", Environment.SystemDirectory));
            htmlWriter.WriteLine(String.Format("{0}\t= {1}", m_localization.localize("BriroBex", "SystemVariables_Desktop"), Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)));
            htmlWriter.WriteLine(String.Format("{0}\t= {1}", m_localization.localize("BriroBex", "SystemVariables_Startmenu"), Environment.GetFolderPath(Environment.SpecialFolder.StartMenu)));
            htmlWriter.WriteLine();

            // GetEnvironmentVariables returns a non-generic dictionary, so entries are read as
            // DictionaryEntry and come out in no particular order.
            foreach (System.Collections.DictionaryEntry envVar in Environment.GetEnvironmentVariables())
            {
                htmlWriter.WriteLine(String.Format("\t{0} = {1}", envVar.Key, envVar.Value));
            }
        }
    }
}
