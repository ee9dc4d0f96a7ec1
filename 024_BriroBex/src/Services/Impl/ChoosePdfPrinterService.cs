using ClrLib;
using weldavik.bridge;
using BriroBex.Services.Intf;
using System.IO;
using System.Runtime.InteropServices;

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
            
            // 17 is the virtual-key code for Ctrl; a negative result means it is held down, which
            // clears the stored printer so the dialog shows again.
            if (ChoosePdfPrinterService.GetKeyState(17) < 0)
            {
               iniFile.vWriteEntry("Printer", "UserDefined", string.Empty);
               iniFile.vSave();
            }

            // A missing or blank entry counts as not yet chosen.
            return string.IsNullOrWhiteSpace(iniFile.sGetValue("Printer", "UserDefined", string.Empty));
        }
    }
}
