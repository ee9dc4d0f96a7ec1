/*
 * Declares three string queries for graphics card, graphics driver and CPU information.
 */
namespace BriroBex.Services.Intf.SysLog
{
    public interface HardwareSectionInterface
    {
        string GetGraphicCardInformation();
        string GetGraphicCardDriverInformation();
        string GetCPU();
    } 
}
