/*
 * Holds physical and virtual memory totals and available amounts as strings, accessible only
 * inside this assembly.
 */
namespace BriroBex.Services.Intf.SysLog
{
    public class RamInformation
    {
        internal string TotalPhysicalMemory { get; set; }
        internal string AvailablePhysicalMemory { get; set; }      
        internal string TotalVirtualMemory { get; set; }
        internal string AvailableVirtualMemory { get; set; }
    }
}
