/*
 * Declares three calls: create, open, and getHtmlFile returning a string.
 */
namespace BriroBex.Services.Intf
{
    public interface IWeldavikSystemLogService
    {
        void create();
        void open();
        string getHtmlFile();
    }
}
