/*
 * Adds a services section to the system log. Its body is what "cmd.exe /c sc query type= service"
 * prints, run and captured by the injected IProcessStarter. The title is localized and the link
 * name is fixed.
 */
using ClrLib.Interfaces;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    class ServicesSection : AbstractSection
    {
        private weldavik.bridge.ILocalization m_localization;
        private IProcessStarter processStarter;

        /// <summary>
        /// Both dependencies are kept as given; the command runs again on every addContent call.
        /// </summary>
        internal ServicesSection(weldavik.bridge.ILocalization localization, IProcessStarter processStarter)
        {
            m_localization = localization;
            this.processStarter = processStarter;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "ServicesSection"); }
        }

        internal override string LinkName
        {
            get { return "Services"; }
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            // As in DriversSection, sc lists the services and the whole output is one block.
            htmlWriter.WriteLine(processStarter.StartAndReturnOutput("cmd.exe", "/c sc query type= service"));
        }
    }
}
