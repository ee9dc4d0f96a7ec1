using System.IO;
using System.IO.Compression;

namespace ClrLib.Wrappers
{
    /// <summary>
    /// A zip archive on disk: vLoad names it, vExtract unpacks it.
    /// </summary>
    public class ZipSystem
    {
        private string m_sZipPath;

        public void vLoad(string sZipPath)
        {
            if (!File.Exists(sZipPath))
            {
                throw new FileNotFoundException("Zip file not found.", sZipPath);
            }
            m_sZipPath = sZipPath;
        }

        /// <summary>
        /// Unpacks every entry below the folder, keeping the archive's folders and replacing
        /// files that exist already.
        /// </summary>
        public void vExtract(string sTargetDirectory)
        {
            using (ZipArchive archive = ZipFile.OpenRead(m_sZipPath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.Combine(sTargetDirectory, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (entry.Name.Length > 0)
                    {
                        entry.ExtractToFile(target, true);
                    }
                }
            }
        }
    }
}
