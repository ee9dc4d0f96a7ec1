/*
 * Writes the output of the Windows service control query for drivers into the report as one block.
 */
using ClrLib.Interfaces;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    class DriversSection : AbstractSection
    {
        private weldavik.bridge.ILocalization m_localization;
        private IProcessStarter processStarter;

        internal DriversSection(weldavik.bridge.ILocalization localization, IProcessStarter processStarter)
        {
            m_localization = localization;
            this.processStarter = processStarter;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "DriversSection"); }
        }

        internal override string LinkName
        {
            get { return "Drivers"; }
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            // The space after "type=" is part of the sc command syntax; the whole console output
            // is written as one string.
            htmlWriter.WriteLine(processStarter.StartAndReturnOutput("cmd.exe", "/c sc query type= driver"));
        }
    }
}
