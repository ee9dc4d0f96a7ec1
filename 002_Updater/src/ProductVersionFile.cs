/*
 * Holds product version metadata as a JSON-serialisable ProductVersionInfo, either read from a
 * file or supplied in memory, and can write it back as indented JSON. Read and write failures are
 * logged and not thrown, so a failed read leaves m_ProductVersionInfo null, and callers must check
 * it before use.
 */
using weldavik.core.log;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Updater
{
    public class ProductVersionInfo
    {
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string BranchName { get; set; }
        public string CommitId { get; set; }
        public string FamilyName { get; set; }
        public int[] Version { get; set; }
        public int[] DateYMD { get; set; }
        public string ProductPhase { get; set; }
        public bool IsBetaPhase { get; set; }
        public string[] LastCommits { get; set; }
    }
    public class ProductVersionFile
    {
        /// <summary>
        /// Get-only, so the info is fixed once a constructor has run.
        /// </summary>
        public ProductVersionInfo m_ProductVersionInfo { get; }
        private readonly ILogger m_logger;

        public ProductVersionFile(string versionFilePath, ILogger logger = null)
        {
            m_logger = logger;
            try
            {
                string jsonContent = File.ReadAllText(versionFilePath);
                // System.Text.Json matches property names case-sensitively by default, so the
                // file's keys must match these property names exactly. A JSON literal null yields
                // a null info.
                m_ProductVersionInfo = JsonSerializer.Deserialize<ProductVersionInfo>(jsonContent);
            }
            catch (Exception ex)
            {
                logger?.Warn($"Error reading ProductVersion.from {versionFilePath}: {ex.Message}");
            }
        }
        public ProductVersionFile(ProductVersionInfo productVersionInfo, ILogger logger = null)
        {
            m_logger = logger;
            m_ProductVersionInfo = productVersionInfo;
        }
        /// <summary>
        /// Needs a non-null info and Version array; it throws if either is null.
        /// </summary>
        public string GetVersionString() { return string.Join(".", m_ProductVersionInfo.Version); }
        public void SaveToFile(string filename)
        {
            try
            {
                var serializerOptions = new JsonSerializerOptions
                {
                    WriteIndented = true
                };
                string jsonContent = JsonSerializer.Serialize(m_ProductVersionInfo, serializerOptions);
                // WriteAllText replaces any existing file with the same name.
                File.WriteAllText(filename, jsonContent);
                m_logger?.Info($"ProductVersionInfo successfully saved to {filename}");
            }
            catch (Exception ex)
            {
                m_logger?.Error($"Error saving ProductVersionInfo to {filename}: {ex.Message}");
            }
        }
    }
}
