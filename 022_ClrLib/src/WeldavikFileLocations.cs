/*
 * Reads the folder settings from the FileLocations section of the main ini file once, at
 * construction.
 */
using ClrLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace ClrLib
{
    public class WeldavikFileLocations : IWeldavikFileLocations
    {
        private IFileSystem m_fileSystem = null;
        public string sCurrentProjectPath { get; private set; }
        public string sUserPath { get; private set; }
        public List<string> SysPath { get; private set; }

        public string sIniPath { get; private set; }
        public string ExePath {get; private set;}
        public string sConfigurationsLegacyProductPath {get; set;}
 
        public WeldavikFileLocations(IFileSystem fileSystem, string sWeldavikMainPath)
        {
            m_fileSystem = fileSystem;
            this.sIniPath = System.IO.Path.GetDirectoryName(sWeldavikMainPath);
            IniFile fileIni = new IniFile(fileSystem, sWeldavikMainPath);
            // SysDir may list several folders separated by semicolons, and all of them are kept in
            // order. For UserDir only the part before the first semicolon is kept, and ProjDir,
            // UserDir and ExeDir default to empty text.
            string sSysDir = fileIni.sGetValue("FileLocations", "SysDir");
            this.SysPath = new List<string>(sSysDir.Split(';'));
            this.sCurrentProjectPath = fileIni.sGetValue("FileLocations", "ProjDir", "");
            this.sUserPath = fileIni.sGetValue("FileLocations", "UserDir", "").Split(';')[0];
            this.ExePath = fileIni.sGetValue("FileLocations", "ExeDir", "");
        }

        /// <summary>
        /// Returns the first SysPath folder, in listed order, that holds the file, or null when
        /// none does; with SysDir "a;b" and the file in both, "a" wins.
        /// </summary>
        public string sGetDirectoryInSysFoldersForFile(string fileName)
        {
            return SysPath.FirstOrDefault(sysDir => System.IO.File.Exists(System.IO.Path.Combine(sysDir, fileName)));
        }
    }
}
