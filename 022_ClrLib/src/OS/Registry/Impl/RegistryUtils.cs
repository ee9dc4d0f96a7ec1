using System.Linq;
using Microsoft.Win32;

namespace ClrLib.OS.Registry.Impl
{
    /// <summary>
    /// Reads and writes the Windows registry. Paths are below HKEY_LOCAL_MACHINE unless they start
    /// with "HKEY_CURRENT_USER\". Reads look in the 64-bit view first, then in the 32-bit one.
    /// </summary>
    public static class RegistryUtils
    {
        public enum Bitness
        {
            Unknown,
            ThirtyTwoBit,
            SixtyFourBit
        }

        private const string CurrentUserPrefix = @"HKEY_CURRENT_USER\";

        /// <summary>
        /// The value as text, or null when neither view has it.
        /// </summary>
        public static string GetFrom64Or32BitRegistry(string subKeyPath, string valueName)
        {
            RegistryHive hive = RegistryHive.LocalMachine;
            if (subKeyPath.StartsWith(CurrentUserPrefix))
            {
                hive = RegistryHive.CurrentUser;
                subKeyPath = subKeyPath.Substring(CurrentUserPrefix.Length);
            }
            return getValue(hive, RegistryView.Registry64, subKeyPath, valueName)
                ?? getValue(hive, RegistryView.Registry32, subKeyPath, valueName);
        }

        /// <summary>
        /// The subkey names of both views, or null when neither view has the key.
        /// </summary>
        public static string[] GetSubKeyNamesFromLocalMashine(string keyPath)
        {
            string[] names64 = getSubKeyNames(RegistryView.Registry64, keyPath);
            string[] names32 = getSubKeyNames(RegistryView.Registry32, keyPath);
            if (names64 == null || names32 == null)
            {
                return names64 ?? names32;
            }
            return names64.Union(names32).ToArray();
        }

        /// <summary>
        /// The value below HKEY_LOCAL_MACHINE as text, or "" when it is missing.
        /// </summary>
        public static string GetFromLocalMachine(string keyPath, string valueName)
        {
            return getValue(RegistryHive.LocalMachine, RegistryView.Default, keyPath, valueName) ?? string.Empty;
        }

        /// <summary>
        /// Which view of HKEY_LOCAL_MACHINE holds the key: the 64-bit view for a 64-bit program,
        /// the 32-bit view for a 32-bit one.
        /// </summary>
        public static Bitness GetBitnessWithRegistry(string subKeyPath)
        {
            if (getSubKeyNames(RegistryView.Registry64, subKeyPath) != null)
            {
                return Bitness.SixtyFourBit;
            }
            if (getSubKeyNames(RegistryView.Registry32, subKeyPath) != null)
            {
                return Bitness.ThirtyTwoBit;
            }
            return Bitness.Unknown;
        }

        /// <summary>
        /// Writes a text value below HKEY_CURRENT_USER, creating the key when needed.
        /// </summary>
        public static void SetToCurrentUserSubTree(string subTree, string valueName, string value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default))
            using (RegistryKey key = baseKey.CreateSubKey(subTree))
            {
                key.SetValue(valueName, value);
            }
        }

        private static string getValue(RegistryHive hive, RegistryView view, string keyPath, string valueName)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
            {
                return key?.GetValue(valueName)?.ToString();
            }
        }

        private static string[] getSubKeyNames(RegistryView view, string keyPath)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
            {
                return key?.GetSubKeyNames();
            }
        }
    }
}
