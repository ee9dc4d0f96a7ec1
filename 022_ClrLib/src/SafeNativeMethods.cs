using System;
using System.Runtime.InteropServices;

namespace ClrLib
{
    /// <summary>
    /// user32 SetWindowPos, which NotificationUI uses to put itself above all windows.
    /// </summary>
    internal static class SafeNativeMethods
    {
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    }
}
