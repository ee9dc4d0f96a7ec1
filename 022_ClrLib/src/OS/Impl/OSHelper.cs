using System;
using System.Globalization;
using ClrLib.OS.Intf;
using ClrLib.OS.Registry.Impl;

namespace ClrLib.OS.Impl
{
    /// <summary>
    /// Facts about the operating system. Name and build come from the Windows version key in the
    /// registry, or from Environment.OSVersion where that key is missing.
    /// </summary>
    public class OSHelper : OSHelperInterface
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public string GetName()
        {
            return RegistryUtils.GetFrom64Or32BitRegistry(CurrentVersionKey, "ProductName") ?? Environment.OSVersion.VersionString;
        }

        public bool Is64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// The culture name of the language the system was installed in, e.g. "de-DE".
        /// </summary>
        public string GetInstallLanguage()
        {
            return CultureInfo.InstalledUICulture.Name;
        }

        public string GetBuild()
        {
            return RegistryUtils.GetFrom64Or32BitRegistry(CurrentVersionKey, "CurrentBuild") ?? Environment.OSVersion.Version.Build.ToString();
        }
    }
}
