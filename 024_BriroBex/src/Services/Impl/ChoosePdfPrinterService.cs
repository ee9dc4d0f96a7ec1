/*
 * Decides whether the PDF printer picker has to be shown by reading the stored printer from
 * WeldavikUtil.ini in the first ini directory, the same file, section and key the picker's
 * controller writes.
 */
using ClrLib;
using weldavik.bridge;
using BriroBex.Services.Intf;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BriroBex.Services.Impl
{
    class ChoosePdfPrinterService : IChoosePdfPrinterService
    {
        IDirectories directories = null;
        [DllImport("user32.dll", EntryPoint = "GetKeyState")]
        public static extern short GetKeyState(int vKeys);

        internal ChoosePdfPrinterService(IDirectories directories)
        {
            this.directories = directories;
        }

        public bool isUserInputNeeded()
        {
            var weldavikUtilFile = Path.Combine(directories.iniDirectories()[0], "WeldavikUtil.ini");
            var iniFile = new IniFile(new FileSystem(), weldavikUtilFile);
            
            // Ctrl held down clears the stored printer so the dialog shows again.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
               iniFile.vWriteEntry("Printer", "UserDefined", string.Empty);
               iniFile.vSave();
            }

            // True when the entry is missing, empty or only whitespace, which includes the case
            // just cleared by Ctrl.
            return string.IsNullOrWhiteSpace(iniFile.sGetValue("Printer", "UserDefined", string.Empty));
        }
    }
}
