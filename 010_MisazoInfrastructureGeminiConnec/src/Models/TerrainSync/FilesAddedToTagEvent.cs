/*
 * Lists files newly added to a tag in a project, each with full metadata: name and path, revision,
 * content hash and size, vendor and unit origin, and who created, locked and last modified it.
 * Each of these people appears in three forms: an id, a display name and a principal name.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesAddedToTagEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<FileAddedToTagArgs> Files { get; set; }
}

public class FileAddedToTagArgs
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
    public string UnitType { get; set; }
    public string UnitName { get; set; }
    public string Vendor { get; set; }
    public string VendorFileId { get; set; }
    public string LockedBy { get; set; }
    public string LockedByDisplayName { get; set; }
    public string LockedByPrincipalName { get; set; }
    public string CreatedBy { get; set; }
    public string CreatedByDisplayName { get; set; }
    public string CreatedByPrincipalName { get; set; }
    /// <summary>
    /// Timestamps are nullable DateTime, so an unset creation, lock or modification time arrives as
    /// null rather than as a default date.
    /// </summary>
    public DateTime? CreationTimestamp { get; set; }
    public DateTime? LockTimestamp { get; set; }
    public string LastModifiedBy { get; set; }
    public string LastModifiedByDisplayName { get; set; }
    public string LastModifiedByPrincipalName { get; set; }
    public DateTime? LastModifiedTimestamp { get; set; }
}
