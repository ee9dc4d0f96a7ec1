/*
 * Describes one file by full path, type, last-modified time and last editor, plus a flag for
 * whether it is in the current model.
 */
using System;

namespace TerCldapi
{
    public class RecentFile
    {
        /// <summary>
        /// Copies each argument into its property unchanged, accepting null strings; every property
        /// stays settable afterwards.
        /// </summary>
        public RecentFile(string fullPath, string fileType, DateTime lastModified, string lastModifiedBy, bool inCurrentModel)
        {
            FullPath = fullPath;
            FileType = fileType;
            LastModified = lastModified;
            LastModifiedBy = lastModifiedBy;
            InCurrentModel = inCurrentModel;
        }

        public string FullPath { get; set; }
        public string FileType { get; set; }
        public DateTime LastModified { get; set; }
        public string LastModifiedBy { get; set; }
        public bool InCurrentModel { get; set; }
    }
}
