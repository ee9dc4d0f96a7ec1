/*
 * Declarations of user32 window functions called through P/Invoke, with enums for their flag and
 * command arguments.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ClrLib
{
    /// <summary>
    /// The user32 window functions WeldavikApp uses to find, message and raise windows.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Callback for EnumChildWindows, called once for each child window; returning false stops
        /// the enumeration.
        /// </summary>
        public delegate bool WindowEnumDelegate(IntPtr hwnd, int lParam);

        /// <summary>
        /// Values for the flags argument of GetAncestor, the same as the Win32 GA_PARENT, GA_ROOT
        /// and GA_ROOTOWNER.
        /// </summary>
        public enum GetAncestorFlags
        {
            GetParent = 1,
            GetRoot = 2,
            GetRootOwner = 3
        }

        /// <summary>
        /// Commands for GetWindow; its uCmd is declared int, so these values are cast when passed.
        /// </summary>
        public enum GETWINDOW_CMD
        {
            GW_HWNDFIRST = 0,
            GW_HWNDLAST = 1,
            GW_HWNDNEXT = 2,
            GW_HWNDPREV = 3,
            GW_OWNER = 4,
            GW_CHILD = 5
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hwnd, GetAncestorFlags flags);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hWndParent, WindowEnumDelegate lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The ANSI variant; either argument may be null to match any class or any title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr FindWindowA(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);

        /// <summary>
        /// Length in characters without the terminating null, so a buffer for GetWindowText needs
        /// room for one more.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// Copies at most nMaxCount - 1 characters plus a null into lpString; for a title of length
        /// 5, pass a capacity and nMaxCount of 6.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
    }
}
