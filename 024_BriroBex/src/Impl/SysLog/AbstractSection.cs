/*
 * Base class for the sections of a plain-text system report. Each subclass gives a localized
 * SectionName, a fixed LinkName and an addContent method that writes its lines to a shared
 * StreamWriter. Shared helpers write one formatted line per file with a given extension in one or
 * more folders, copy a whole text file line by line, and classify the current session as console,
 * remote client or terminal server.
 */
using ClrLib.Interfaces;
using ClrLib.OS.Registry.Impl;
using ClrLib.Util;
using BriroBex.Intf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BriroBex.Impl.SysLog
{
    abstract class AbstractSection
    {
        /// <summary>
        /// One line of a file listing: the size is already a text value, and the time is formatted
        /// only when written.
        /// </summary>
        internal class FileInformation
        {
            internal string Name { get; set; }
            internal string Size { get; set; }
            internal DateTime LastModifiedTime { get; set; }
            internal string Attributes { get; set; }
        }

        internal class TerminalServerInformation
        {
            /// <summary>
            /// 0 for a console or unknown session, 1 for a terminal server found through the
            /// registry, 2 for a remote client session.
            /// </summary>
            internal int Kind { get; set; }
            internal string Message { get; set; }
        }

        internal abstract string SectionName { get; }
        internal abstract string LinkName { get; }

        internal abstract void addContent(StreamWriter htmlWriter);

        /// <summary>
        /// Files from each path are listed in the order the paths are given.
        /// </summary>
        internal void listFiles(StreamWriter htmlWriter, List<string> paths, string fileExtension)
        {
            var allFiles = getFilesWithExtension(paths, fileExtension);
            foreach (var fileName in allFiles)
            {
                var singleFile = new FileInfo(fileName);
                addSingleFile(htmlWriter, singleFile);
            }
        }

        protected IList<string> getFilesWithExtension(List<string> paths, string fileExtension)
        {
            var allFiles = new List<string>();

            foreach (var path in paths)
            {
                var filesInThisPath = getFilesWithExtension(path, fileExtension);
                allFiles.AddRange(filesInThisPath);
            }
            return allFiles;
        }

        internal void listFiles(StreamWriter htmlWriter, string path, string fileExtension)
        {
            var allFiles = getFilesWithExtension(path, fileExtension);
            foreach (var fileName in allFiles)
            {
                var singleFile = new FileInfo(fileName);
                addSingleFile(htmlWriter, singleFile);
            }
        }

        /// <summary>
        /// Lists only the top level of the folder; a missing folder makes the enumeration throw,
        /// and the caller does not catch it.
        /// </summary>
        protected IList<string> getFilesWithExtension(string path, string fileExtension)
        {
            return Directory.EnumerateFiles(path, "*." + fileExtension).ToList();
        }

        private void addSingleFile(StreamWriter htmlWriter, FileInfo singleFile)
        {
            // The size is converted to kilobytes before writing; the line format adds the "kB"
            // text.
            string fileSize = MemoryUtils.Convert(singleFile.Length, MemoryUtils.Unit.kBytes);

            var fileInfo = new FileInformation();
            fileInfo.Name = singleFile.Name;
            fileInfo.Size = fileSize;
            fileInfo.LastModifiedTime = singleFile.LastWriteTime;
            fileInfo.Attributes = singleFile.Attributes.ToString();
            writeHtmlForSingleFile(htmlWriter, fileInfo);
        }

        internal void writeHtmlForSingleFile(StreamWriter htmlWriter, FileInformation fileInformation)
        {
            CultureInfo cultureInfodeDE = new CultureInfo("de-DE");
            // The de-DE culture gives a fixed day.month.year format whatever the machine's culture
            // is.
            var lastModifiedTime = fileInformation.LastModifiedTime.ToString("dd.MM.yyyy - HH:mm", cultureInfodeDE);
            // Name is right-aligned in 25 characters and size in 6; longer values are not cut, so
            // columns line up only for short names.
            htmlWriter.WriteLine(string.Format("{0,25} - {1,6}kB - {2} - Attrib: {3}", fileInformation.Name, fileInformation.Size, lastModifiedTime, fileInformation.Attributes));
        }

        internal void listFileContent(StreamWriter htmlWriter, string pathToFile)
        {
            // The source file is copied verbatim and closed by the using block; a missing file
            // throws.
            using (StreamReader readFile = new StreamReader(pathToFile))
            {
                string line;

                while ((line = readFile.ReadLine()) != null)
                {
                    htmlWriter.WriteLine(line);
                }
            }
        }

        internal TerminalServerInformation IsTerminalServer(IProcessStarter processStarter)
        {
            // Checks the SESSIONNAME output in this order: ICA-Tcp, RDP-Tcp, then Console. Only
            // when none matches are the OS version and registry checked.
            var result = processStarter.StartAndReturnOutput("cmd.exe", "/c set SESSIONNAME");
            if (result.Contains("ICA-Tcp"))
            {
                return new TerminalServerInformation() { Message = "Client = ICA-Tcp (Citrix)", Kind = 2 };
            }
            if (result.Contains("RDP-Tcp"))
            {
                return new TerminalServerInformation() { Message = "Client = RDP-Tcp (Windows)", Kind = 2 };
            }
            if (result.Contains("Console"))
            {
                return new TerminalServerInformation() { Message = string.Empty, Kind = 0 };
            }
            // Checks for "WIN_20" in the OS version string.
            bool isServer2008Or2012 = Environment.OSVersion.ToString().Contains("WIN_20");
            // Counts as enabled whenever the Start value read is non-empty, whatever the value is.
            bool isTerminalServerEnabled = RegistryUtils.GetFromLocalMachine(@"SYSTEM\CurrentControlSet\services\TermServLicensing", "Start").Any();
            if (isServer2008Or2012 && isTerminalServerEnabled)
            {
                return new TerminalServerInformation() { Message = "Remote Desktop Services (TerminalServer)", Kind = 1 };
            }
            else
                return new TerminalServerInformation() { Message = string.Empty, Kind = 0 };
        }
    }
}
