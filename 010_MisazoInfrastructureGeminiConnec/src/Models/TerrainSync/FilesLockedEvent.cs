/*
 * Reports files in a tag that became locked, with the locker's id, display name and principal
 * name; this lock time is a non-nullable DateTime, unlike LockTimestamp in file metadata.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesLockedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<FileLockedArgs> Files { get; set; }
}

public class FileLockedArgs
{
    public string Id { get; set; }
    public string LockedBy { get; set; }
    public string LockedByDisplayName { get; set; }
    public string LockedByPrincipalName { get; set; }
    public DateTime LockTimestamp { get; set; }
}
