/*
 * Declares a controller that holds a view, fills the printer list, and saves the printer name
 * passed in.
 */
namespace BriroBex.View.Controller
{
    internal interface IChoosePdfPrinterController
    {
        IChoosePdfPrinterView View { get; set; }

        void initPdfPrinterList();

        void saveChoosedPdfPrinter(string choosedPdfPrinter);
    }
}
