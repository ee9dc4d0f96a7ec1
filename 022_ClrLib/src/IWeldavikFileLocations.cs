/*
 * Paths the program works with, including a list of system folders and a lookup of which of them
 * holds a given file.
 */
using System.Collections.Generic;

namespace ClrLib
{
    public interface IWeldavikFileLocations
    {
        string sCurrentProjectPath { get; }
        string sUserPath { get; }
        List<string> SysPath { get; }
        string sIniPath { get; }
        string ExePath { get; }
        string sConfigurationsLegacyProductPath { get; set; }
        string sGetDirectoryInSysFoldersForFile(string fileName);
    }
}
