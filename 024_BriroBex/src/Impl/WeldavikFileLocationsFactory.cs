using ClrLib;
using weldavik.bridge;
using BriroBex.Intf;
using System;
using System.IO;

namespace BriroBex.Impl
{
    class WeldavikFileLocationsFactory : IWeldavikFileLocationsFactory
    {
        public IWeldavikFileLocations createWeldavikFileLocations(IDirectories directories)
        {
            if (directories == null)
            {
                throw new ArgumentNullException("directories");
            }
            // Stays empty when no ini directory holds WeldavikMain.ini; this is passed on, not
            // treated as an error.
            var mainFile = string.Empty;
                // Directories are checked in order; the first one containing the file wins.
                foreach (var iniDict in directories.iniDirectories())
                {
                    var tmp = Path.Combine(iniDict, "WeldavikMain.ini");
                    if (File.Exists(tmp))
                    {
                        mainFile = tmp;
                       break;
                    }
                }

                return new WeldavikFileLocations(new FileSystem(), mainFile)
                {
                    sConfigurationsLegacyProductPath = directories.configurationsLegacyProductDirectory()
                };
        }
    }
}
