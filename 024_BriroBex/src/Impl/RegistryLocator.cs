/*
 * Finds where installed WELDAVIK-CAD and DDScad products keep their ini files by reading the
 * "IniFileLocation" value from registry keys under SOFTWARE. The list lookups build a parent key
 * from a company segment and an app name, then read that value from each matching subkey; any
 * exception gives an empty list. getPathToIniFilesFor tries six key shapes, three under HKCU and
 * then three under HKLM, in a fixed order. It keeps the found directory and a short tag naming
 * which attempt succeeded in two fields, which the tryToRead helpers set and getPathToIniFilesFor
 * reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClrLib.OS.Registry.Impl;
using BriroBex.Intf;
using Microsoft.Win32;

namespace BriroBex.Impl
{
    class RegistryLocator : IRegistryLocator
    {
        /// <summary>
        /// Holds the result of the latest attempt in getPathToIniFilesFor, or "---" after all six
        /// attempts fail; it is overwritten on every call.
        /// </summary>
        private string iniFileLocationDirectory;

        /// <summary>
        /// Set by the tryToRead helpers only when their read returns a non-blank value, so its
        /// value after a failed read is left over from an earlier call; getPathToIniFilesFor reads
        /// it right after the successful attempt.
        /// </summary>
        private string iniFileLocationWasFoundHere;
        /// <summary>
        /// Chooses the key shape for one attempt: ProductVersionM appends versionM to the product
        /// key, ProductVersionS appends versionS, and ProductName uses the product key as it is.
        /// </summary>
        private enum LastRegistryKey
        {
            ProductVersionM = 0,
            ProductVersionS = 1,
            ProductName = 2
        }
        private const string RegWeldavikCompanyName = @"Data Design System";
        private const string RegBelritroCompanyName = @"BELRITRO";

        /// <summary>
        /// Scans every subkey of SOFTWARE\Data Design System\WELDAVIK-CAD with no name filter, so
        /// each subkey with an IniFileLocation value gives one entry.
        /// </summary>
        public IList<IniFileInRegistry> LookForMepInWeldavik()
        {
            return LookForAppsWithVersionSubKey("WELDAVIK-CAD");
        }

        public IList<IniFileInRegistry> LookForArchitectInWeldavik()
        {
            return LookForAppsWithVersionSubKey(@"WELDAVIK-CAD Architect");
        }

        public IList<IniFileInRegistry> LookForConstructionInWeldavik()
        {
            return LookForAppsWithVersionSubKey(@"WELDAVIK-CAD Construction");
        }

        /// <summary>
        /// Reads one fixed key and has no catch, unlike the list lookups; a blank or missing value
        /// gives null rather than an empty result.
        /// </summary>
        public IniFileInRegistry LookOutForViewerInWeldavik()
        {
            var subKeyPath = $@"SOFTWARE\{RegWeldavikCompanyName}\WELDAVIK-CAD Viewer";
            var directory = RegistryUtils.GetFrom64Or32BitRegistry(subKeyPath, "IniFileLocation");
            if (string.IsNullOrWhiteSpace(directory))
            {
                return null;
            }

            return new IniFileInRegistry { PathToIniFile = directory, RegistryKeyFound = true, RegistryKey = subKeyPath };
        }

        /// <summary>
        /// Example: a subkey "MEP 14" under SOFTWARE\BELRITRO\DDScad gives the path
        /// SOFTWARE\BELRITRO\DDScad\MEP 14, which is then checked for IniFileLocation.
        /// </summary>
        public IList<IniFileInRegistry> LookForMepInBelritro()
        {
            return LookForAppsWithVersionSuffix("DDScad", "MEP");
        }

        public IList<IniFileInRegistry> LookForArchitectInBelritro()
        {
            return LookForAppsWithVersionSuffix("DDScad", "Architect");
        }

        public IList<IniFileInRegistry> LookForConstructionInBelritro()
        {
            return LookForAppsWithVersionSuffix("DDScad", "Construction");
        }

        public IniFileInRegistry LookOutForViewerInBelritro()
        {
            var subKeyPath = $@"SOFTWARE\{RegBelritroCompanyName}\DDScad\Viewer";
            var directory = RegistryUtils.GetFrom64Or32BitRegistry(subKeyPath, "IniFileLocation");
            if (string.IsNullOrWhiteSpace(directory))
            {
                return null;
            }

            return new IniFileInRegistry { PathToIniFile = directory, RegistryKeyFound = true, RegistryKey = subKeyPath };
        }

        /// <summary>
        /// Any exception from the lookup becomes an empty list, so callers see the same result for
        /// a failed read and for a product that is not installed.
        /// </summary>
        private IList<IniFileInRegistry> LookForAppsWithVersionSubKey(string appNameInRegistry)
        {
            try
            {
                string registryKeyPath = $@"SOFTWARE\{RegWeldavikCompanyName}\{appNameInRegistry}";
                return TryToLookForAppsWithVersionSubKey(registryKeyPath);
            }
            catch (Exception)
            {
                return new List<IniFileInRegistry>();
            }
        }

        private IList<IniFileInRegistry> TryToLookForAppsWithVersionSubKey(string registryKey)
        {
            List<IniFileInRegistry> results = new List<IniFileInRegistry>();
            // A null result means the parent key could not be listed; this returns an empty list
            // instead of enumerating.
            var subKeys = RegistryUtils.GetSubKeyNamesFromLocalMashine(registryKey);
            if (subKeys == null)
            {
                return results;
            }

            // Each subkey name, taken to be a version, is joined to the parent path to give the
            // full path that is read next.
            var appWithVersion = subKeys.Select(version => registryKey + "\\" + version);

            foreach (var subKeyPath in appWithVersion)
            {
                var directory = RegistryUtils.GetFrom64Or32BitRegistry(subKeyPath, "IniFileLocation");
                // Subkeys whose IniFileLocation is missing or blank are skipped, so the list can
                // be shorter than the subkey count.
                if (!string.IsNullOrWhiteSpace(directory))
                {
                    results.Add(new IniFileInRegistry { PathToIniFile = directory, RegistryKeyFound = true, RegistryKey = subKeyPath });
                }
            }

            return results;
        }

        private IList<IniFileInRegistry> LookForAppsWithVersionSuffix(string registryKeyParent, string appNameInRegistry)
        {
            try
            {
                string fullRegistryKeyLocation = $@"SOFTWARE\{RegBelritroCompanyName}\{registryKeyParent}";
                return TryToLookForAppsWithVersionSuffix(fullRegistryKeyLocation, appNameInRegistry);
            }
            catch (Exception)
            {
                return new List<IniFileInRegistry>();
            }
        }

        private IList<IniFileInRegistry> TryToLookForAppsWithVersionSuffix(string registryKey, string appName)
        {
            List<IniFileInRegistry> results = new List<IniFileInRegistry>();
            var subKeys = RegistryUtils.GetSubKeyNamesFromLocalMashine(registryKey);
            if (subKeys == null)
            {
                return results;
            }
            // StartsWith is a prefix match with the default culture-sensitive, case-sensitive
            // comparison, so "Architect" also takes any subkey whose name starts with "Architect"
            // followed by more text.
            var includedKeys = subKeys.Where(a => a.StartsWith(appName));

            var appWithVersion = includedKeys.Select(appNameAndVersion => registryKey + "\\" + appNameAndVersion);

            foreach (var subKeyPath in appWithVersion)
            {
                var directory = RegistryUtils.GetFrom64Or32BitRegistry(subKeyPath, "IniFileLocation");
                if (!string.IsNullOrWhiteSpace(directory))
                {
                    results.Add(new IniFileInRegistry { PathToIniFile = directory, RegistryKeyFound = true, RegistryKey = subKeyPath });
                }
            }

            return results;
        }

        /// <summary>
        /// Stops at the first non-blank value, in this order: HKCU with versionM, HKCU with
        /// versionS, HKCU product only, then the same three under HKLM. Example: product "P",
        /// versionM "a", versionS "b" tries HKEY_CURRENT_USER\SOFTWARE\BELRITRO\P\a first and
        /// SOFTWARE\BELRITRO\P last.
        /// </summary>
        public IniFileInRegistry getPathToIniFilesFor(string product, string versionM, string versionS)
        {
            iniFileLocationDirectory = tryToReadIniFileLocationFromCurrentUser(LastRegistryKey.ProductVersionM, product, versionM, versionS);
            if (!string.IsNullOrWhiteSpace(iniFileLocationDirectory))
            {
                // RegistryKeyFound is false only when the stored value is literally "---";
                // RegistryKey carries the tag set by the helper that just succeeded, such as
                // "HKCU(1)".
                return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
            }
            iniFileLocationDirectory = tryToReadIniFileLocationFromCurrentUser(LastRegistryKey.ProductVersionS, product, versionM, versionS);
            if (!string.IsNullOrWhiteSpace(iniFileLocationDirectory))
            {
                return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
            }
            iniFileLocationDirectory = tryToReadIniFileLocationFromCurrentUser(LastRegistryKey.ProductName, product, versionM, versionS);
            if (!string.IsNullOrWhiteSpace(iniFileLocationDirectory))
            {
                return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
            }

            iniFileLocationDirectory = tryToReadIniFileLocationFromLocalMachine(LastRegistryKey.ProductVersionM, product, versionM, versionS);
            if (!string.IsNullOrWhiteSpace(iniFileLocationDirectory))
            {
                return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
            }
            iniFileLocationDirectory = tryToReadIniFileLocationFromLocalMachine(LastRegistryKey.ProductVersionS, product, versionM, versionS);
            if (!string.IsNullOrWhiteSpace(iniFileLocationDirectory))
            {
                return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
            }
            iniFileLocationDirectory = tryToReadIniFileLocationFromLocalMachine(LastRegistryKey.ProductName, product, versionM, versionS);
            if (!string.IsNullOrWhiteSpace(iniFileLocationDirectory))
            {
                return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
            }
            // When no attempt succeeds, the result holds the markers "---" and "0000" with
            // RegistryKeyFound false, rather than null.
            iniFileLocationWasFoundHere = "0000";
            iniFileLocationDirectory = "---";

            return new IniFileInRegistry { PathToIniFile = iniFileLocationDirectory, RegistryKeyFound = !iniFileLocationDirectory.Equals("---"), RegistryKey = iniFileLocationWasFoundHere };
        }

        /// <summary>
        /// The path here starts with the HKEY_CURRENT_USER hive name, while the local-machine
        /// variant starts at SOFTWARE; both go to the same registry read.
        /// </summary>
        private string tryToReadIniFileLocationFromCurrentUser(LastRegistryKey key, string productName, string productVersionM, string productVersionS)
        {
            const string originSubKeyPath = @"HKEY_CURRENT_USER\SOFTWARE\BELRITRO";
            string subKeyPath = updateRegistryKey(originSubKeyPath + "\\" + productName, productVersionM, productVersionS, key);
            string iniFileLocation = RegistryUtils.GetFrom64Or32BitRegistry(subKeyPath, "IniFileLocation");
            if (!string.IsNullOrWhiteSpace(iniFileLocation))
            {
                // The tag number follows the attempt order, 1 for versionM, 2 for versionS and 3
                // for the product key alone.
                switch (key)
                {
                    case LastRegistryKey.ProductVersionM:
                        iniFileLocationWasFoundHere = "HKCU(1)";
                        break;
                    case LastRegistryKey.ProductVersionS:
                        iniFileLocationWasFoundHere = "HKCU(2)";
                        break;
                    case LastRegistryKey.ProductName:
                        iniFileLocationWasFoundHere = "HKCU(3)";
                        break;
                }
            }
            return iniFileLocation;
        }
        private string tryToReadIniFileLocationFromLocalMachine(LastRegistryKey key, string productName, string productVersionM, string productVersionS)
        {
            const string originSubKeyPath = @"SOFTWARE\BELRITRO";
            string subKeyPath = updateRegistryKey(originSubKeyPath + "\\" + productName, productVersionM, productVersionS, key);
            string iniFileLocation = RegistryUtils.GetFrom64Or32BitRegistry(subKeyPath, "IniFileLocation");
            if (!string.IsNullOrWhiteSpace(iniFileLocation))
            {
                // Same tagging as the current-user helper, with the prefix "HKLM".
                switch (key)
                {
                    case LastRegistryKey.ProductVersionM:
                        iniFileLocationWasFoundHere = "HKLM(1)";
                        break;
                    case LastRegistryKey.ProductVersionS:
                        iniFileLocationWasFoundHere = "HKLM(2)";
                        break;
                    case LastRegistryKey.ProductName:
                        iniFileLocationWasFoundHere = "HKLM(3)";
                        break;
                }
            }
            return iniFileLocation;
        }
        /// <summary>
        /// ProductName matches no case, so the key comes back unchanged. Example:
        /// "SOFTWARE\BELRITRO\P" with versionM "a" becomes "SOFTWARE\BELRITRO\P\a".
        /// </summary>
        private string updateRegistryKey(string registryKey, string productVersionM, string productVersionS, LastRegistryKey key)
        {
            switch (key)
            {
                case LastRegistryKey.ProductVersionM:
                    registryKey = registryKey + "\\" + productVersionM;
                    break;
                case LastRegistryKey.ProductVersionS:
                    registryKey = registryKey + "\\" + productVersionS;
                    break;
            }
            return registryKey;
        }

        /// <summary>
        /// Turns the bitness reported for the key into a label; any value other than the two known
        /// ones gives "unknown".
        /// </summary>
        public string GetBitnessWithRegistry(string subKeyPath)
        {
            RegistryUtils.Bitness bitness = RegistryUtils.GetBitnessWithRegistry(subKeyPath);
            switch (bitness)
            {
                case RegistryUtils.Bitness.ThirtyTwoBit:
                    return "32bit";
                case RegistryUtils.Bitness.SixtyFourBit:
                    return "64bit";
                default:
                    return "unknown";
            }
        }
    }
}
