/*
 * Reads a JSON version file into ProductVersionInfo when constructed and turns its Version array
 * into a dotted string. App uses it on the installer's sidecar file. A read or parse failure is
 * only logged as a warning and leaves the info null.
 */
using Updater;
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using weldavik.core.log;

namespace Updater
{
    /// <summary>
    /// With the default System.Text.Json options, property names must match the JSON keys exactly,
    /// case included.
    /// </summary>
    public class ProductVersionInfo
    {
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string BranchName { get; set; }
        public string CommitId { get; set; }
        public string FamilyName { get; set; }
        public int[] Version { get; set; }
        public string ProductPhase { get; set; }
        public bool IsBetaPhase { get; set; }
    }

    class ProductVersionFile
    {
        private readonly ILogger m_logger;
        private readonly string m_versionFilePath;
        /// <summary>
        /// Null when the file could not be read or parsed.
        /// </summary>
        public ProductVersionInfo m_ProductVersionInfo { get; }
        int[] version;

        public ProductVersionFile(string versionFilePath, ILogger logger = null)
        {
            m_logger = logger;
            m_versionFilePath = versionFilePath;

            try
            {
                var json = File.ReadAllText(m_versionFilePath);
                m_ProductVersionInfo = JsonSerializer.Deserialize<ProductVersionInfo>(json);
            }
            catch (Exception e)
            {
                logger?.Warn($"Error reading ProductVersion.from {m_versionFilePath}: {e.Message}");
            }
        }

        public string GetVersionString()
        {
            return String.Join(".", m_ProductVersionInfo.Version);
        }
    }
}
