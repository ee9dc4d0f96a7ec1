/*
 * Builds the file locations object for the ini and configuration files by searching the given ini
 * directories in order for WeldavikMain.ini and taking the first hit. The legacy product
 * configuration path is copied from the directories object onto the result after construction.
 */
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
                foreach (var iniDirectory in directories.iniDirectories())
                {
                    var candidateFile = Path.Combine(iniDirectory, "WeldavikMain.ini");
                    // Later directories are not checked once a match is found, so the first
                    // directory listed wins when several hold the file.
                    if (File.Exists(candidateFile))
                    {
                        mainFile = candidateFile;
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
