/*
 * Reports memory figures as a system-log section. GetRamInformation reads four counters from the
 * Visual Basic ComputerInfo class and converts each from bytes to megabytes through
 * MemoryUtils.Convert. addContent writes them as four localized lines. GetRamInformation is
 * public, so callers outside the HTML report can get the same figures as a RamInformation object.
 */
using BriroBex.Services.Intf.SysLog;
using ClrLib.Util;
using Microsoft.VisualBasic.Devices;
using weldavik.bridge;
using System;
using System.IO;

namespace BriroBex.Impl.SysLog
{
    /// <summary>
    /// Writes the total and available physical and virtual memory in MB.
    /// </summary>
    internal class RAMSection : AbstractSection, RAMSectionInterface
    {
        private ILocalization m_localization;

        internal RAMSection(ILocalization localization)
        {
            m_localization = localization;
        }

        internal override string SectionName { get { return m_localization.localize("BriroBex", "RAMSection"); } }
        internal override string LinkName { get { return "RAM"; } }

        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            // One call gathers all four values, so the lines share a single reading instead of
            // each querying the system again.
            var ramInformation = GetRamInformation();
            // Each line is the localized label, a tab, "= ", the value and " MB"; a total of 16384
            // MB gives "label\t= 16384 MB".
            htmlWriter.WriteLine(String.Format("{0}\t= {1} MB", m_localization.localize("BriroBex", "RAM_TotalPhysicalMemory"), ramInformation.TotalPhysicalMemory));
            htmlWriter.WriteLine(String.Format("{0}\t= {1} MB", m_localization.localize("BriroBex", "RAM_AvailablePhysicalMemory"), ramInformation.AvailablePhysicalMemory));
            htmlWriter.WriteLine(String.Format("{0}\t= {1} MB", m_localization.localize("BriroBex", "RAM_TotalVirtualMemory"), ramInformation.TotalVirtualMemory));
            htmlWriter.WriteLine(String.Format("{0}\t= {1} MB", m_localization.localize("BriroBex", "RAM_AvailableVirtualMemory"), ramInformation.AvailableVirtualMemory));
        }

        public RamInformation GetRamInformation()
        {
            // A new ComputerInfo is made on each call, so the figures are current when the report
            // is written.
            var computerInfo = new ComputerInfo();
            // ComputerInfo reports bytes as ulong; each value is cast to long before it is
            // converted to MBytes.
            return new RamInformation
            {
                TotalPhysicalMemory = MemoryUtils.Convert((long)computerInfo.TotalPhysicalMemory, MemoryUtils.Unit.MBytes),
                AvailablePhysicalMemory = MemoryUtils.Convert((long)computerInfo.AvailablePhysicalMemory, MemoryUtils.Unit.MBytes),
                TotalVirtualMemory = MemoryUtils.Convert((long)computerInfo.TotalVirtualMemory, MemoryUtils.Unit.MBytes),
                AvailableVirtualMemory = MemoryUtils.Convert((long)computerInfo.AvailableVirtualMemory, MemoryUtils.Unit.MBytes)
            };
        }
    }
}
