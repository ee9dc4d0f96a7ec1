using System;
using System.Windows.Forms;

namespace ClrLib
{
    /// <summary>
    /// Makes a native window handle (e.g. the host's main window) usable as the owner of a dialog.
    /// </summary>
    public class WindowsWrapper : IWin32Window
    {
        public WindowsWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
