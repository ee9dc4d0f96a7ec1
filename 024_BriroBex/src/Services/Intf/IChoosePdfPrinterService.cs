/*
 * Declares a single query reporting, as a bool, whether user input is needed.
 */
namespace BriroBex.Services.Intf
{
    public interface IChoosePdfPrinterService
    {
        bool isUserInputNeeded();
    }
}
