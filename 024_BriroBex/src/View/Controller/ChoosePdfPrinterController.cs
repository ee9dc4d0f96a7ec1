/*
 * Fills the printer picker from the current user's printer ports in the registry and saves the
 * chosen name to the Printer section, UserDefined key, of WeldavikUtil.ini in the first ini
 * directory, which is where the picker service reads it.
 */
using ClrLib;
using weldavik.bridge;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BriroBex.View.Controller
{
    class ChoosePdfPrinterController : IChoosePdfPrinterController
    {
        ILocalization m_localization = null;
        IDirectories directories;

        internal ChoosePdfPrinterController(IDirectories directories, ILocalization localization)
        {
            this.directories = directories;
            this.m_localization = localization;
        }
        public IChoosePdfPrinterView View { get; set; }

        public void initPdfPrinterList()
        {
            var pdfPrinters = new List<string>();

            using (var registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\PrinterPorts"))
            {
                // Keeps value names containing PDF in upper case only, since Contains is case
                // sensitive; a missing key leaves the list empty.
                if (registryKey != null)
                    pdfPrinters.AddRange(registryKey.GetValueNames().Where(print => print.Contains("PDF")));
            }
            // An empty list goes to the warning path instead, so the view's select-first step
            // never runs on an empty list.
            if (pdfPrinters.Any())
            {
                this.View.updatePdfPrinters(pdfPrinters);
            }
            else
            {
                this.View.warnAboutNonInstalledPdfPrinterFound(
                    m_localization.localize("BriroBex", "PdfPrinter_NoPrintersFound_Title"),
                    m_localization.localize("BriroBex", "PdfPrinter_NoPrintersFound_Message"));
            }
        }

        public void saveChoosedPdfPrinter(string choosedPdfPrinter)
        {
            var weldavikUtilFile = Path.Combine(directories.iniDirectories()[0], "WeldavikUtil.ini");
            var iniFile = new IniFile(new FileSystem(), weldavikUtilFile);
            iniFile.vWriteEntry("Printer", "UserDefined", choosedPdfPrinter);
            iniFile.vSave();
        }
    }
}
