/*
 * Reads graphics card names, their driver versions and dates, and CPU names through WMI queries
 * and turns each into one comma separated line of text. The name queries go through a shared
 * helper that drops null property values, and the driver query pairs each version with its date
 * before formatting.
 */
using BriroBex.Services.Intf.SysLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;

namespace BriroBex.Services.Impl.SysLog
{
    public class HardwareSection : HardwareSectionInterface
    {
        public string GetGraphicCardInformation()
        {
            var graphicCards = GetInfosFromManagementObjects("Win32_VideoController", "Name");
            return CommaSeparateList(graphicCards);
        }

        public string GetGraphicCardDriverInformation()
        {
            var graphicCardDriverPairs = GetDriverVersionDatePairs();
            var combinedDateList = new List<String>();
            // Versions and dates are read together from each controller; a controller without a
            // version is skipped, and one without a date shows only its version.
            for (int i = 0; i < graphicCardDriverPairs.Count; i++)
            {
                combinedDateList.Add(GetCombinedDriverVersionDateString(graphicCardDriverPairs[i].Key, graphicCardDriverPairs[i].Value));
            }
            // With no controller reporting a version this yields an empty string, whereas the name
            // lookups give null for an empty result.
            return string.Join(", ", combinedDateList);
        }

        private List<KeyValuePair<String, String>> GetDriverVersionDatePairs()
        {
            var pairs = new List<KeyValuePair<String, String>>();
            using (var searcher = new ManagementObjectSearcher("SELECT DriverVersion, DriverDate FROM Win32_VideoController"))
            {
                foreach (var controller in searcher.Get())
                {
                    if (controller["DriverVersion"] != null)
                    {
                        // The date may be null here; the formatter below then falls back to the
                        // version alone.
                        var date = controller["DriverDate"] != null ? controller["DriverDate"].ToString() : null;
                        pairs.Add(new KeyValuePair<String, String>(controller["DriverVersion"].ToString(), date));
                    }
                }
            }
            return pairs;
        }

        private string GetCombinedDriverVersionDateString(String driverVersion, String driverDate)
        {
            try
            {
                // The pattern matches WMI datetime text: fourteen digits, a dot, six fraction
                // digits, a dash and three more digits. Any value that does not fit it exactly,
                // and a null date, throws and is caught below.
                var dt = DateTime.ParseExact(driverDate, "yyyyMMddHHmmss.ffffff-fff", CultureInfo.InvariantCulture);
                // Only the date part is kept, as year.MM.dd with two-digit month and day, and the
                // time and offset are dropped.
                driverDate = dt.Year.ToString() + "." + dt.Month.ToString("00") + "." + dt.Day.ToString("00");
                return driverVersion + " (" + driverDate + ")";
            }
            catch (Exception)
            {
                return driverVersion;
            }
        }

        public string GetCPU()
        {
            var cpus = GetInfosFromManagementObjects("Win32_Processor", "Name");
            return CommaSeparateList(cpus);
        }

        private List<String> GetInfosFromManagementObjects(String keyName, String propertyName)
        {
            List<String> infoList = new List<String>();

            // The class and property names are joined into the WQL text, and only that one
            // property is selected.
            using (var searcher = new ManagementObjectSearcher("SELECT " + propertyName + " FROM " + keyName))
            {
                foreach (var process in searcher.Get())
                {
                    if (process[propertyName] != null)
                    {
                        infoList.Add(process[propertyName].ToString());
                    }
                }
            }
            return infoList;
        }

        private string CommaSeparateList(List<string> managementObjects)
        {
            if (managementObjects == null)
            {
                return null;
            }
            // An empty list returns null, not an empty string.
            if (!managementObjects.Any())
            {
                return null;
            }
            return string.Join(", ", managementObjects);

        }
    }
}
