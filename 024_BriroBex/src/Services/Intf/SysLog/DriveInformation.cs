/*
 * String-only holder for one drive's details, where most values sit next to a matching Prefix or
 * Suffix string and DriveMemory stands alone; all accessors are internal, so only this assembly
 * can read or fill it.
 */
namespace BriroBex.Services.Intf.SysLog
{
    public class DriveInformation
    {
        internal string DriveNamePrefix { get; set; }
        internal string DriveName { get; set; }

        internal string DriveTypePrefix { get; set; } 
        internal string DriveType { get; set; }

        internal string DriveFormatPrefix { get; set; }
        internal string DriveFormat { get; set; }

        internal string DriveStatusPrefix { get; set; } 
        internal string DriveStatus { get; set; }

        internal string DriveMemory { get; set; }

        internal string DriveFreeMemorySuffix { get; set; }
        internal string DriveFreeMemory { get; set; } 

        internal string DriveTotalMemorySuffix { get; set; }
        internal string DriveTotalMemory { get; set; } 
    }
}
