/*
 * Declares the view side, which receives a list of printer names and shows a warning built from a
 * title and a message.
 */
using System.Collections.Generic;

namespace BriroBex.View
{
    internal interface IChoosePdfPrinterView
    {
        void updatePdfPrinters(IList<string> pdfPrinters);

        void warnAboutNonInstalledPdfPrinterFound(string title, string message);
    }
}
