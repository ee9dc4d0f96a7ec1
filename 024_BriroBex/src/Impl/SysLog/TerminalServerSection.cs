/*
 * Reports whether the machine is a terminal server or a client. IsTerminalServer is called with
 * the injected process starter. Its Kind is mapped to a localized label, which is written before
 * the raw Message from the same result.
 */
using ClrLib.Interfaces;
using weldavik.bridge;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    internal class TerminalServerSection : AbstractSection
    {
        private ILocalization m_localization;
        private IProcessStarter processStarter;

        internal TerminalServerSection(ILocalization localization, IProcessStarter processStarter)
        {
            m_localization = localization;
            this.processStarter = processStarter;
        }

        internal override string SectionName { get { return m_localization.localize("BriroBex", "TerminalServerSection"); } }
        internal override string LinkName { get { return "TerminalServer"; } }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            TerminalServerInformation terminalServerInformation = IsTerminalServer(processStarter);
            // The empty start value is always replaced, since every branch below assigns a label.
            string serverOrClientInformation = string.Empty;
            // Any Kind other than Server or Client falls through to the unknown text.
            if (terminalServerInformation.Kind == TerminalServerKindEnum.Server)
                serverOrClientInformation = m_localization.localize("BriroBex", "TerminalServer_Server");
            else if (terminalServerInformation.Kind == TerminalServerKindEnum.Client)
                serverOrClientInformation = m_localization.localize("BriroBex", "TerminalServer_Client");
            else
                serverOrClientInformation = m_localization.localize("BriroBex", "TerminalServer_Unknown");

            htmlWriter.WriteLine(serverOrClientInformation);
            htmlWriter.WriteLine(terminalServerInformation.Message);
        }
    }
}
