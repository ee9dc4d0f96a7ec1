/*
 * Builds the report section that lists installed products found through the registry locator, and
 * answers two queries about those installations. addContent calls four group writers in turn. Each
 * writer asks the locator for entries and passes each one to AddProduct, which writes a bracketed
 * header and then, through AddIniFileInRegistry, the settings file link and the registry key.
 * GetInstalledWeldavikCadApplicationAndTheirIniFileLocations asks the same locator methods but
 * turns only the found entries into application records. GetBitnessOfWeldavikApplication works out
 * a registry subkey path from a display name and a version string, then hands that path to the
 * locator.
 */
using ClrLib;
using BriroBex.Intf;
using BriroBex.Services.Intf.SysLog;
using weldavik.bridge;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BriroBex.Impl.SysLog
{
    /// <summary>
    /// Serves both as a report section, through the AbstractSection overrides, and as the
    /// ISystemSection query service; both paths read the registry only through m_registryLocator.
    /// </summary>
    internal class SystemSection : AbstractSection, ISystemSection
    {
        /// <summary>
        /// Used only to look up the localized section title.
        /// </summary>
        private readonly ILocalization m_localization;
        /// <summary>
        /// Supplies every registry lookup this class makes; no registry access happens here
        /// directly.
        /// </summary>
        private readonly IRegistryLocator m_registryLocator;

        internal SystemSection(ILocalization localization, IRegistryLocator registryLocator)
        {
            m_localization = localization;
            m_registryLocator = registryLocator;
        }

        /// <summary>
        /// The title is localized on every access, while LinkName below stays a fixed, unlocalized
        /// string.
        /// </summary>
        internal override string SectionName { get { return m_localization.localize("BriroBex", "SystemSection"); } }
        internal override string LinkName { get { return "System"; } }


        /*** content methods ***/
        internal override void addContent(StreamWriter htmlWriter)
        {
            // Heading first, then MEP, Architect, Construction and Viewer; each group lists the
            // BELRITRO entries before the WELDAVIK ones.
            htmlWriter.WriteLine("<br>" + "----- WELDAVIK-Registry" + " -----" + "<br>");
            AddMepVersions(htmlWriter);
            AddWeldavikArchitectVersions(htmlWriter);
            AddWeldavikCadConstructionVersions(htmlWriter);
            AddWeldavikCadViewer(htmlWriter);
        }

        private void AddMepVersions(StreamWriter htmlWriter)
        {
            // An empty list writes nothing for that group, and each entry becomes its own block.
            // The version comes from the entry's own key path, so two installations in one family
            // get separate headers.
            foreach (IniFileInRegistry iniFileInReg in m_registryLocator.LookForMepInBelritro())
            {
                // For example, a key ending in "MEP 19" gives the header "[DDScad MEP v19]"; a key
                // with no integer segment gives "[DDScad MEP]".
                AddProduct(htmlWriter, "DDScad MEP", ParseVersionFromRegistryKey(iniFileInReg.RegistryKey), iniFileInReg);
            }
            foreach (IniFileInRegistry iniFileInReg in m_registryLocator.LookForMepInWeldavik())
            {
                AddProduct(htmlWriter, "WELDAVIK-CAD", ParseVersionFromRegistryKey(iniFileInReg.RegistryKey), iniFileInReg);
            }
        }

        private void AddWeldavikArchitectVersions(StreamWriter htmlWriter)
        {
            foreach (IniFileInRegistry iniFileInReg in m_registryLocator.LookForArchitectInBelritro())
            {
                AddProduct(htmlWriter, "DDScad Architect", ParseVersionFromRegistryKey(iniFileInReg.RegistryKey), iniFileInReg);
            }
            foreach (IniFileInRegistry iniFileInReg in m_registryLocator.LookForArchitectInWeldavik())
            {
                AddProduct(htmlWriter, "WELDAVIK-CAD Architect", ParseVersionFromRegistryKey(iniFileInReg.RegistryKey), iniFileInReg);
            }
        }

        private void AddWeldavikCadConstructionVersions(StreamWriter htmlWriter)
        {
            foreach (IniFileInRegistry iniFileInReg in m_registryLocator.LookForConstructionInBelritro())
            {
                AddProduct(htmlWriter, "DDScad Construction", ParseVersionFromRegistryKey(iniFileInReg.RegistryKey), iniFileInReg);
            }
            foreach (IniFileInRegistry iniFileInReg in m_registryLocator.LookForConstructionInWeldavik())
            {
                AddProduct(htmlWriter, "WELDAVIK-CAD Construction", ParseVersionFromRegistryKey(iniFileInReg.RegistryKey), iniFileInReg);
            }
        }

        private void AddWeldavikCadViewer(StreamWriter htmlWriter)
        {
            // Viewer lookups return one entry or null rather than a list. AddProduct writes
            // nothing for null. No version is passed, so a found viewer always gets a header
            // without " v".
            IniFileInRegistry iniBelritro = m_registryLocator.LookOutForViewerInBelritro();
            AddProduct(htmlWriter, "DDScad Viewer", null, iniBelritro);
            IniFileInRegistry iniWeldavik = m_registryLocator.LookOutForViewerInWeldavik();
            AddProduct(htmlWriter, "WELDAVIK-CAD Viewer", null, iniWeldavik);
        }

        /// <summary>
        /// Takes the last registry path segment and returns it if it is an integer, otherwise the
        /// first space-separated integer in it. For example "...\DDScad\MEP 19" gives "19" and
        /// "...\Data Design System\WELDAVIK-CAD\17" gives "17"; a segment without an integer gives
        /// null.
        /// </summary>
        private string ParseVersionFromRegistryKey(string registryKey)
        {
            // When the key has no backslash, LastIndexOf gives -1, and -1 + 1 = 0 keeps the whole
            // string. A null key throws here.
            string lastPathFragment = registryKey.Substring(registryKey.LastIndexOf("\\") + 1);
            int outInt;
            // Covers keys whose last segment is only a number, such as "17".
            if (Int32.TryParse(lastPathFragment, out outInt))
                return lastPathFragment;
            // Splits on single spaces, so the first integer wins: "MEP 19 2" gives "19". Empty
            // pieces from doubled spaces fail TryParse and are skipped.
            string[] splits = lastPathFragment.Split(' ');
            foreach (string spl in splits)
            {
                if (Int32.TryParse(spl, out outInt))
                    return spl;
            }
            // A null result makes AddProduct write the header without a version.
            return null;
        }

        internal void AddProduct(StreamWriter htmlWriter, string name, string version, IniFileInRegistry iniFileInRegistry)
        {
            // A null entry, as from a missing viewer, writes no header and no blank line, so the
            // product does not appear at all.
            if (iniFileInRegistry == null)
                return;
            // Null, empty or whitespace versions give "[name]"; otherwise the header is, for
            // example, "[WELDAVIK-CAD v17]".
            if (String.IsNullOrWhiteSpace(version))
                htmlWriter.WriteLine("[" + name + "]");
            else
                htmlWriter.WriteLine("[" + name + " v" + version + "]");
            AddIniFileInRegistry(htmlWriter, iniFileInRegistry);
            // The empty line separates one product block from the next.
            htmlWriter.WriteLine();
        }

        internal void AddIniFileInRegistry(StreamWriter htmlWriter, IniFileInRegistry iniFileInRegistry)
        {
            string iniFileLocation;
            // When the key was not found, the location shows "---" and PathToIniFile is never
            // read. The registry key line is still written.
            if (!iniFileInRegistry.RegistryKeyFound)
                iniFileLocation = "---";
            else
                iniFileLocation = String.Format("<a href=\"file://{0}\">{0}</a>", iniFileInRegistry.PathToIniFile);

            htmlWriter.WriteLine(String.Format("IniFileLocation = {0}", iniFileLocation));
            htmlWriter.WriteLine(String.Format("$RegKey = {0}", iniFileInRegistry.RegistryKey));
        }

        /// <summary>
        /// Unlike the report, this list keeps only entries whose registry key was found. The order
        /// is the three BELRITRO product lists, the three WELDAVIK product lists, then the two
        /// viewers.
        /// </summary>
        public IList<WeldavikApplicationInfo> GetInstalledWeldavikCadApplicationAndTheirIniFileLocations()
        {
            List<WeldavikApplicationInfo> ownAppList = new List<WeldavikApplicationInfo>();

            // Where runs before Select, so entries whose key was not found never become records.
            // ApplicationName and ExeFileName are fixed per group and differ from the report
            // headers; here MEP is plain "MEP", not "DDScad MEP".
            ownAppList.AddRange(m_registryLocator.LookForMepInBelritro().Where(iniFileInReg => iniFileInReg.RegistryKeyFound)
                                                                          .Select(iniFileInReg => new WeldavikApplicationInfo
                                                                          {
                                                                              ApplicationName = "MEP",
                                                                              ExeFileName = "Bsp.exe",
                                                                              IniFileInRegistry = iniFileInReg
                                                                          }));
            ownAppList.AddRange(m_registryLocator.LookForArchitectInBelritro().Where(iniFileInReg => iniFileInReg.RegistryKeyFound)
                                                                                .Select(iniFileInReg => new WeldavikApplicationInfo
                                                                                {
                                                                                    ApplicationName = "Architect",
                                                                                    ExeFileName = "Bua.exe",
                                                                                    IniFileInRegistry = iniFileInReg
                                                                                }));
            ownAppList.AddRange(m_registryLocator.LookForConstructionInBelritro().Where(iniFileInReg => iniFileInReg.RegistryKeyFound)
                                                                                   .Select(iniFileInReg => new WeldavikApplicationInfo
                                                                                   {
                                                                                       ApplicationName = "Construction",
                                                                                       ExeFileName = "Bcp.exe",
                                                                                       IniFileInRegistry = iniFileInReg
                                                                                   }));

            // The WELDAVIK family uses different application names from the BELRITRO family but
            // the same executable names per product; MEP in both families maps to Bsp.exe.
            ownAppList.AddRange(m_registryLocator.LookForMepInWeldavik().Where(iniFileInReg => iniFileInReg.RegistryKeyFound)
                                                                   .Select(iniFileInReg => new WeldavikApplicationInfo
                                                                   {
                                                                       ApplicationName = "WELDAVIK-CAD",
                                                                       ExeFileName = "Bsp.exe",
                                                                       IniFileInRegistry = iniFileInReg
                                                                   }));
            ownAppList.AddRange(m_registryLocator.LookForArchitectInWeldavik().Where(iniFileInReg => iniFileInReg.RegistryKeyFound)
                                                                         .Select(iniFileInReg => new WeldavikApplicationInfo
                                                                         {
                                                                             ApplicationName = "WELDAVIK-CAD Architect",
                                                                             ExeFileName = "Bua.exe",
                                                                             IniFileInRegistry = iniFileInReg
                                                                         }));
            ownAppList.AddRange(m_registryLocator.LookForConstructionInWeldavik().Where(iniFileInReg => iniFileInReg.RegistryKeyFound)
                                                                            .Select(iniFileInReg => new WeldavikApplicationInfo
                                                                            {
                                                                                ApplicationName = "WELDAVIK-CAD Construction",
                                                                                ExeFileName = "Bcp.exe",
                                                                                IniFileInRegistry = iniFileInReg
                                                                            }));

            // The viewer lookup can return null, so it is tested before RegistryKeyFound is read.
            // The null test comes first, so RegistryKeyFound is never read on a null entry.
            IniFileInRegistry iniBelritroViewerInReg = m_registryLocator.LookOutForViewerInBelritro();
            if (iniBelritroViewerInReg != null && iniBelritroViewerInReg.RegistryKeyFound)
                ownAppList.Add(new WeldavikApplicationInfo
                {
                    ApplicationName = "Viewer",
                    ExeFileName = "WeldavikViewer.exe",
                    IniFileInRegistry = iniBelritroViewerInReg
                });

            // Both viewer records share WeldavikViewer.exe and differ only in name and registry
            // entry.
            IniFileInRegistry iniWeldavikViewerInReg = m_registryLocator.LookOutForViewerInWeldavik();
            if (iniWeldavikViewerInReg != null && iniWeldavikViewerInReg.RegistryKeyFound)
                ownAppList.Add(new WeldavikApplicationInfo
                {
                    ApplicationName = "WELDAVIK-CAD Viewer",
                    ExeFileName = "WeldavikViewer.exe",
                    IniFileInRegistry = iniWeldavikViewerInReg
                });

            return ownAppList;
        }


        /// <summary>
        /// Maps a display name and full version to a registry subkey and returns whatever the
        /// locator reports for it. For example, "MEP 19" with "19.0.3" gives short version "19" and
        /// product "MEP". Since 19 &gt; 17, this leads to Software\BELRITRO\DDScad\MEP 19. A null
        /// name or version throws.
        /// </summary>
        public string GetBitnessOfWeldavikApplication(string appName, string appVersion)
        {
            // Split always yields at least one element, so First does not throw; a version without
            // dots, such as "18", is kept whole.
            string appVersionShort = appVersion.Split('.').First();
            // The product name is derived before the version is checked, but it is only used once
            // the version proves valid.
            string appProduct = GetProductName(appName, appVersionShort);

            int version;

            try
            {
                // Non-numeric or empty short versions throw FormatException here, which turns into
                // a null result.
                version = Int32.Parse(appVersionShort);

                // Zero and negative majors are rejected as well, so only positive majors reach the
                // registry.
                if (version <= 0)
                    return null;
            }
            catch (FormatException)
            {
                return null;
            }

            string subKeyPath;

            // Majors up to 17 are looked up under the WELDAVIK registry path; 18 and above are
            // looked up under the BELRITRO path.
            if (version <= 17)
            {
                // For example, "WELDAVIK-CAD Architect" with "17" gives Software\Data Design
                // System\WELDAVIK-CAD Architect\17.
                subKeyPath = GetSubKeyPathForWeldavik(appProduct, appVersionShort);
            }
            else
            {
                subKeyPath = GetSubKeyPathForBelritro(appProduct, appVersionShort);
            }

            // The locator's answer, including any null, is returned unchanged.
            return m_registryLocator.GetBitnessWithRegistry(subKeyPath);
        }

        private string GetProductName(string appName, string appVersionShort)
        {
            // If the short version is absent from the name, the name is used as is; this is how
            // "WELDAVIK-CAD Viewer" reaches the viewer branches unchanged.
            if (appName.IndexOf(appVersionShort) == -1)
                return appName;

            // Cuts at the first occurrence of the version and trims the space before it, so
            // "WELDAVIK-CAD 17" with "17" gives "WELDAVIK-CAD".
            return appName.Substring(0, appName.IndexOf(appVersionShort)).Trim();
        }

        private string GetSubKeyPathForWeldavik(string appProduct, string appVersionShort)
        {
            // The viewer key carries no version segment, so the version is dropped for it.
            if (appProduct == "WELDAVIK-CAD Viewer")
                return @"Software\Data Design System\" + appProduct;

            return @"Software\Data Design System\" + appProduct + @"\" + appVersionShort;
        }

        private string GetSubKeyPathForBelritro(string appProduct, string appVersionShort)
        {
            // The BELRITRO viewer key likewise has no version part:
            // Software\BELRITRO\DDScad\Viewer.
            if (appProduct == "Viewer")
                return @"Software\BELRITRO\DDScad\" + appProduct;

            // BELRITRO keys join the product and version with a space, for example "MEP 19".
            return @"Software\BELRITRO\DDScad\" + appProduct + " " + appVersionShort;
        }
    }
}
