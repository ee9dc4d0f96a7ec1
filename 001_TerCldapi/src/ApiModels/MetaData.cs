using System;
using System.Collections.Generic;

namespace TerCldapi.ApiModels
{
    /// <summary>
    /// A file together with its metadata and its lock, creation, modification and import information.
    /// </summary>
    /// <seealso cref="TerCldapi.ApiModels.BaseEntity" />
    public class FileWithMetaData : BaseEntity
    {
        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        /// <value>
        /// The metadata.
        /// </value>
        public Metadata metadata { get; set; }
        /// <summary>
        /// Gets or sets the file locked by.
        /// </summary>
        /// <value>
        /// The file locked by.
        /// </value>
        public string lockedBy { get; set; }
        /// <summary>
        /// Gets or sets the display name of the file locked by.
        /// </summary>
        /// <value>
        /// The file locked by DN.
        /// </value>
        public string lockedByDisplayName { get; set; }
		/// <summary>
		/// Gets or sets the file locked by principal name.
		/// </summary>
		public string lockedByPrincipalName { get; set; }
        /// <summary>
        /// Gets or sets the file lock timestamp.
        /// </summary>
        /// <value>
        /// The file lock timestamp.
        /// </value>
        public DateTime lockTimestamp { get; set; }
        /// <summary>
        /// Gets or sets the file created by.
        /// </summary>
        /// <value>
        /// The file created by.
        /// </value>
        public string createdBy { get; set; }
        /// <summary>
        /// Gets or sets the display name of the file created by.
        /// </summary>
        /// <value>
        /// The file created by DN.
        /// </value>
        public string createdByDisplayName { get; set; }
		/// <summary>
		/// Gets or sets the file created by principal name.
		/// </summary>
		public string createdByPrincipalName { get; set; }
        /// <summary>
        /// Gets or sets the file creation timestamp.
        /// </summary>
        /// <value>
        /// The file creation timestamp.
        /// </value>
        public DateTime creationTimestamp { get; set; }
        /// <summary>
        /// Gets or sets the file last modified by.
        /// </summary>
        /// <value>
        /// The file last modified by.
        /// </value>
        public string lastModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the display name of the file last modified by.
        /// </summary>
        /// <value>
        /// The file last modified by DN.
        /// </value>
        public string lastModifiedByDisplayName { get; set; }
		/// <summary>
		/// Gets or sets the file last modified by principal name.
		/// </summary>
		public string lastModifiedByPrincipalName { get; set; }
        /// <summary>
        /// Gets or sets the file last modified timestamp.
        /// </summary>
        /// <value>
        /// The file last modified timestamp.
        /// </value>
        public DateTime lastModifiedTimestamp { get; set; }
        /// <summary>
        /// Gets or sets a value indicating who imported the file
        /// </summary>
        /// <value>
        /// The user who imported the file
        /// </value>
        public string importedBy { get; set; }
        /// <summary>
        /// Gets or sets the imported by principal name.
        /// </summary>
        /// <value>
        /// The imported by principal name.
        /// </value>
        public string importedByPrincipalName { get; set; }
        /// <summary>
        /// Gets or sets the imported by display name.
        /// </summary>
        /// <value>
        /// The imported by display name.
        /// </value>
        public string importedByDisplayName { get; set; }
        /// <summary>
        /// Gets or sets the imported to file ID.
        /// </summary>
        /// <value>
        /// The imported to file ID.
        /// </value>
        public string importedToFileId { get; set; }
        /// <summary>
        /// Gets or sets the imported to file name.
        /// </summary>
        /// <value>
        /// The imported to file name.
        /// </value>
        public string importedToFileName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating when the file was imported
        /// </summary>
        /// <value>
        /// The timestamp
        /// </value>
        public DateTime importedAtTimestamp { get; set; }
        /// <summary>
        /// Gets or sets the imported at last changed timestamp.
        /// </summary>
        /// <value>
        /// The imported at last changed timestamp.
        /// </value>
        public DateTime importedAtLastChangedTimestamp { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="FileWithMetaData"/> class.
        /// </summary>
        public FileWithMetaData()
			: base()
		{
			// The metadata object is created here so that a new file never holds a null metadata,
			// which CopyFrom and Equals both dereference.
			this.metadata = new Metadata();
        }
        /// <summary>
        /// Initializes a copy of the <see cref="FileWithMetaData"/> class.
        /// </summary>
        /// <param name="f">The f.</param>
        public FileWithMetaData(FileWithMetaData f)
			: base()
		{
			// Copies field by field, so the new instance gets its own Metadata object rather than
			// sharing the one in f; f must not be null.
			this.CopyFrom(f);
        }

        /// <summary>
        /// Builds a file from extended metadata, taking both the metadata fields and the lock,
        /// creation, modification and import fields from the same object.
        /// </summary>
        public FileWithMetaData(ExtendedMetadata extendedMetadata)
        : base()
        {
            // The argument must not be null, since CopyFrom reads its members without a check.
            this.CopyFrom(extendedMetadata);
        }

        /// <summary>
        /// Copies from other file.
        /// </summary>
        /// <param name="otherFile">The other file.</param>
        public void CopyFrom(FileWithMetaData otherFile)
		{
			// always from metadata class or derived:
			this.metadata = new Metadata(otherFile.metadata);

            // The remaining fields are strings and DateTime values, so plain assignment is enough;
            // a field added to the class must also be added here, in the other CopyFrom and in
            // Equals, or copies will silently lose it.
            this.lockedBy = otherFile.lockedBy;
            this.lockedByDisplayName = otherFile.lockedByDisplayName;
			this.lockedByPrincipalName = otherFile.lockedByPrincipalName;
            this.lockTimestamp = otherFile.lockTimestamp;
            this.createdBy = otherFile.createdBy;
            this.createdByDisplayName = otherFile.createdByDisplayName;
			this.createdByPrincipalName = otherFile.createdByPrincipalName;
            this.creationTimestamp = otherFile.creationTimestamp;
            this.lastModifiedBy = otherFile.lastModifiedBy;
            this.lastModifiedByDisplayName = otherFile.lastModifiedByDisplayName;
			this.lastModifiedByPrincipalName = otherFile.lastModifiedByPrincipalName;
			this.lastModifiedTimestamp = otherFile.lastModifiedTimestamp;
			this.importedBy = otherFile.importedBy;
			this.importedByDisplayName = otherFile.importedByDisplayName;
            this.importedByPrincipalName = otherFile.importedByPrincipalName;
			this.importedToFileId = otherFile.importedToFileId;
            this.importedToFileName = otherFile.importedToFileName;
            this.importedAtTimestamp = otherFile.importedAtTimestamp;
            this.importedAtLastChangedTimestamp = otherFile.importedAtLastChangedTimestamp;
        }

        /// <summary>
        /// Compares every field of both objects; a null argument, or a null metadata on this
        /// instance, throws instead of returning false. This overload does not override
        /// object.Equals or GetHashCode, so collections and hash lookups still compare by
        /// reference.
        /// </summary>
        public bool Equals(FileWithMetaData otherFile)
        {
            // Strings compare by value with ==, and DateTime values must match to the tick, so a
            // timestamp that has been through a lossy round trip makes two otherwise equal files
            // unequal.
            return this.metadata.Equals(otherFile.metadata) &&
            this.lockedBy == otherFile.lockedBy &&
            this.lockedByDisplayName == otherFile.lockedByDisplayName &&
            this.lockedByPrincipalName == otherFile.lockedByPrincipalName &&
            this.lockTimestamp == otherFile.lockTimestamp &&
            this.createdBy == otherFile.createdBy &&
            this.createdByDisplayName == otherFile.createdByDisplayName &&
            this.createdByPrincipalName == otherFile.createdByPrincipalName &&
            this.creationTimestamp == otherFile.creationTimestamp &&
            this.lastModifiedBy == otherFile.lastModifiedBy &&
            this.lastModifiedByDisplayName == otherFile.lastModifiedByDisplayName &&
            this.lastModifiedByPrincipalName == otherFile.lastModifiedByPrincipalName &&
            this.lastModifiedTimestamp == otherFile.lastModifiedTimestamp &&
            this.importedBy == otherFile.importedBy &&
            this.importedByDisplayName == otherFile.importedByDisplayName &&
            this.importedByPrincipalName == otherFile.importedByPrincipalName &&
            this.importedToFileId == otherFile.importedToFileId &&
            this.importedToFileName == otherFile.importedToFileName &&
            this.importedAtTimestamp == otherFile.importedAtTimestamp &&
            this.importedAtLastChangedTimestamp == otherFile.importedAtLastChangedTimestamp
            ;
        }

        /// <summary>
        /// Copies from other file.
        /// </summary>
        /// <param name="otherFile">The other file.</param>
        public void CopyFrom(ExtendedMetadata otherFile)
        {
            // always from metadata class or derived:
            this.metadata = new Metadata(otherFile);

            // Same field order as the other CopyFrom; keep the two lists in step when fields are
            // added.
            this.lockedBy = otherFile.lockedBy;
            this.lockedByDisplayName = otherFile.lockedByDisplayName;
            this.lockedByPrincipalName = otherFile.lockedByPrincipalName;
            this.lockTimestamp = otherFile.lockTimestamp;
            this.createdBy = otherFile.createdBy;
            this.createdByDisplayName = otherFile.createdByDisplayName;
            this.createdByPrincipalName = otherFile.createdByPrincipalName;
            this.creationTimestamp = otherFile.creationTimestamp;
            this.lastModifiedBy = otherFile.lastModifiedBy;
            this.lastModifiedByDisplayName = otherFile.lastModifiedByDisplayName;
            this.lastModifiedByPrincipalName = otherFile.lastModifiedByPrincipalName;
            this.lastModifiedTimestamp = otherFile.lastModifiedTimestamp;
            this.importedBy = otherFile.importedBy;
            this.importedByDisplayName = otherFile.importedByDisplayName;
            this.importedByPrincipalName = otherFile.importedByPrincipalName;
            this.importedToFileId = otherFile.importedToFileId;
            this.importedToFileName = otherFile.importedToFileName;
            this.importedAtTimestamp = otherFile.importedAtTimestamp;
            this.importedAtLastChangedTimestamp = otherFile.importedAtLastChangedTimestamp;
        }
    }
    /// <summary>
    /// Holds the id and URL of a stored blob.
    /// </summary>
    class TerCldBlob : BaseEntity
    {
        public string blobId { get; set; }
        public string blobUrl { get; set; }
    }
    /// <summary>
    /// A <see cref="FileWithMetaData"/> with the URLs of its blob and of its blob signature.
    /// </summary>
	/// <seealso cref="TerCldapi.ApiModels.FileWithMetaData" />
	class FileWithBlobAndMetaData : FileWithMetaData
    {
        /// <summary>
        /// Gets or sets the blob URL.
        /// </summary>
        /// <value>The blob URL.</value>
        public string blobUrl { get; set; }
        /// <summary>
        /// URL of the signature blob that goes with the file's blob.
        /// </summary>
        public string blobSignatureUrl { get; set; }
    }
    /// <summary>
    /// Request body listing the ids of files to unlock; the list starts empty, so callers can add
    /// to it without a null check.
    /// </summary>
    public class FileIDsToUnLock : BaseEntity
    {
        /// <summary>
        /// A public field rather than a property; Newtonsoft.Json still serialises it by default.
        /// </summary>
        public List<string> filesIds;
        public FileIDsToUnLock()
        {
            this.filesIds = new List<string>();
        }
    }
    /// <summary>
    /// Body that carries only a project id.
    /// </summary>
    class ProjectId
    {
        public string id { get; set; }
    }
    class FilesRsyncDownloadInfo
    {
        /// <summary>
        /// Per-file rsync download data, one entry for each file.
        /// </summary>
        public List<FileRsyncDownloadInfo> filesRsyncInfo;
        public FilesRsyncDownloadInfo()
        {
            this.filesRsyncInfo = new List<FileRsyncDownloadInfo>(); // needs to be instantiated for JSON parsing to succeed
        }
    }
    /// <summary>
    /// Gives the signature blob id and md5 for one file, used to decide how a download is done.
    /// </summary>
    class FileRsyncDownloadInfo : BaseEntity
    {
        public string id { get; set; }
        public string fileSignatureBlobId { get; set; }
        public string md5 { get; set; }
    }
}
