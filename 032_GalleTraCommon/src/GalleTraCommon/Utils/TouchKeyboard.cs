/*
 * Keeps the osk.exe process it started in a static field. EnableVirtualKeyboard starts osk.exe
 * only on Win32NT and only if no earlier one is still running. DisableVirtualKeyboard kills it if
 * it is still running, then forgets it.
 */
using System;
using System.Diagnostics;

namespace GalleTraCommon.Utils
{
    /// <summary>
    /// The system's on-screen keyboard (Windows osk.exe) for touch input; elsewhere there is none.
    /// </summary>
    public static class TouchKeyboard
    {
        private static Process keyboard;

        public static void EnableVirtualKeyboard()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || (keyboard != null && !keyboard.HasExited))
                return;
            try
            {
                keyboard = Process.Start("osk.exe");
            }
            catch (Exception)
            {
                // After a failed start no process is held, so the next call tries again.
                keyboard = null;
            }
        }

        public static void DisableVirtualKeyboard()
        {
            if (keyboard != null && !keyboard.HasExited)
                keyboard.Kill();
            keyboard = null;
        }
    }
}
