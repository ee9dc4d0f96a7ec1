/*
 * Reports a job's status change in a project together with the file it concerns and a blob URL.
 * The file metadata joins the fields sent when a file is added to a tag (name, path, revision,
 * hash, size, creator, locker, last modifier, unit and vendor) with import details: who imported
 * it, into which file, and when. Status is a plain string rather than an enumeration, so any value
 * the sender sets passes through unchanged.
 */
using System;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class JobStatusChangedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string JobId { get; set; }
    public FileMetadataWithTimestamps Metadata { get; set; }
    public string Status { get; set; }
    public string BlobUrl { get; set; }
}

public class FileMetadataWithTimestamps
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Path { get; set; }
    public string Md5 { get; set; }
    public int Rev { get; set; }
    public bool IsCompressed { get; set; }
    public long ContentSize { get; set; }
    public string Md5Local { get; set; }
    public long? ContentSizeLocal { get; set; }
    public string LockedBy { get; set; }
    public string LockedByDisplayName { get; set; }
    public string LockedByPrincipalName { get; set; }
    public string CreatedBy { get; set; }
    public string CreatedByDisplayName { get; set; }
    public string CreatedByPrincipalName { get; set; }
    public DateTime? CreationTimestamp { get; set; }
    public DateTime? LockTimestamp { get; set; }
    public string LastModifiedBy { get; set; }
    public string LastModifiedByDisplayName { get; set; }
    public string LastModifiedByPrincipalName { get; set; }
    public DateTime? LastModifiedTimestamp { get; set; }
    public string UnitType { get; set; }
    public string UnitName { get; set; }
    public string Vendor { get; set; }
    public string VendorFileId { get; set; }
    public string VendorFileType { get; set; }
    public string ImportedBy { get; set; }
    public string ImportedByPrincipalName { get; set; }
    public string ImportedByDisplayName { get; set; }
    public string ImportedToFileId { get; set; }
    public string ImportedToFileName { get; set; }
    /// <summary>
    /// Import times use DateTimeOffset and keep their offset, while the creation, lock and
    /// modification times are plain DateTime; all of them are nullable.
    /// </summary>
    public DateTimeOffset? ImportedAtLastChangedTimestamp { get; set; }
    public DateTimeOffset? ImportedAtTimestamp { get; set; }
}
