/*
 * Declares one method returning a RamInformation value.
 */
namespace BriroBex.Services.Intf.SysLog
{
    public interface RAMSectionInterface
    {
        RamInformation GetRamInformation();
    } 
}
