/*
 * Reports every drive found by DriveInfo.GetDrives as three text lines with localized labels,
 * followed by a separator line. translate turns each DriveInfo into a DriveInformation, or into
 * null when an IOException occurs while reading it. addDrive writes either the three lines or an
 * error marker, so each drive still gets its own entry in the report. GetDriveInformationList is
 * also public through DrivesSectionInterface, so callers get the same list, which may contain null
 * entries.
 */
using BriroBex.Services.Intf.SysLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BriroBex.Impl.SysLog
{
    internal class DrivesSection : AbstractSection, DrivesSectionInterface
    {
        private readonly weldavik.bridge.ILocalization m_localization;

        internal DrivesSection(weldavik.bridge.ILocalization localization)
        {
            m_localization = localization;
        }

        internal override string SectionName
        {
            get { return m_localization.localize("BriroBex", "DrivesSection"); }
        }

        internal override string LinkName
        {
            get { return "Drives"; }
        }

        internal override void addContent(StreamWriter htmlWriter)
        {
            var allDrives = GetDriveInformationList();
            foreach (var drive in allDrives)
            {
                addDrive(htmlWriter, drive);
            }
        }

        /// <summary>
        /// A null drive comes from an IOException in translate; it is written as " ERROR" so the
        /// separator still follows.
        /// </summary>
        internal void addDrive(StreamWriter htmlWriter, DriveInformation drive)
        {
            if (drive != null)
            {
                writeHtmlForSingleDrive(htmlWriter, drive);
            }
            else
            {
                htmlWriter.WriteLine(" ERROR");
            }
            // The separator ends in a line break tag, unlike the other lines.
            htmlWriter.WriteLine("------------------------<br>");
        }

        public IList<DriveInformation> GetDriveInformationList()
        {
            DriveInfo[] allDrives = DriveInfo.GetDrives();

            // Keeps the GetDrives order and one entry per drive.
            var driveInfos = allDrives.Select(drive => translate(drive));

            return driveInfos.ToList();
        }

        /// <summary>
        /// Size or readiness reads that throw IOException drop the whole entry to null; exceptions
        /// of other types are not caught here.
        /// </summary>
        private DriveInformation translate(DriveInfo drive)
        {
            try
            {
                string driveStatus = drive.IsReady ? "Ready" : "Not Ready";
                string driveTotalMemory = ClrLib.Util.MemoryUtils.Convert(drive.TotalSize, ClrLib.Util.MemoryUtils.Unit.MBytes);
                string driveFreeMemory = ClrLib.Util.MemoryUtils.Convert(drive.TotalFreeSpace, ClrLib.Util.MemoryUtils.Unit.MBytes);
                string driveType = drive.DriveType.ToString();
                // Only Fixed and Removable get localized names; other types keep the enum name,
                // such as "Network" or "CDRom".
                if (drive.DriveType == DriveType.Fixed) driveType = m_localization.localize("BriroBex", "Drives_Harddisk");
                if (drive.DriveType == DriveType.Removable) driveType = m_localization.localize("BriroBex", "Drives_Removable");

                string driveFormat = "";
                // The format read has its own catch, so a drive whose file system name cannot be
                // read still appears, with "---" as its format.
                try
                {
                    driveFormat = drive.DriveFormat;
                }
                catch (Exception)
                {
                    driveFormat = "---";
                }

                var driveInformation = new DriveInformation();
                driveInformation.DriveNamePrefix = m_localization.localize("BriroBex", "Drives_Drive");
                driveInformation.DriveName = drive.Name;
                driveInformation.DriveTypePrefix = m_localization.localize("BriroBex", "Drives_Type");
                driveInformation.DriveType = driveType;
                driveInformation.DriveFormatPrefix = m_localization.localize("BriroBex", "Drives_Filesystem");
                driveInformation.DriveFormat = driveFormat;
                driveInformation.DriveStatusPrefix = m_localization.localize("BriroBex", "Drives_Status");
                driveInformation.DriveStatus = driveStatus;
                driveInformation.DriveMemory = m_localization.localize("BriroBex", "Drives_Memory");
                driveInformation.DriveFreeMemorySuffix = m_localization.localize("BriroBex", "Drives_MB_Free");
                driveInformation.DriveFreeMemory = driveFreeMemory;
                driveInformation.DriveTotalMemorySuffix = m_localization.localize("BriroBex", "Drives_MB_Total");
                driveInformation.DriveTotalMemory = driveTotalMemory;
                return driveInformation;
            }
            catch (IOException)
            {
                return null;
            }
        }

        internal void writeHtmlForSingleDrive(StreamWriter htmlWriter, DriveInformation driveInfo)
        {
            htmlWriter.WriteLine(string.Format("{0}{1}\\", driveInfo.DriveNamePrefix, driveInfo.DriveName));
            htmlWriter.WriteLine(string.Format("{0} {1} | {2} {3} | {4} {5}", driveInfo.DriveTypePrefix, driveInfo.DriveType, driveInfo.DriveFormatPrefix, driveInfo.DriveFormat, driveInfo.DriveStatusPrefix, driveInfo.DriveStatus));
            // Writes the memory label, then free space with its suffix and total size with its
            // suffix; both sizes are in megabytes.
            htmlWriter.WriteLine(string.Format("{0}= {1} {2} {3} {4}", driveInfo.DriveMemory, driveInfo.DriveFreeMemory, driveInfo.DriveFreeMemorySuffix, driveInfo.DriveTotalMemory, driveInfo.DriveTotalMemorySuffix));
        }
    }
}
