/*
 * Reports new content for files in a tag: each entry gives the file id with its new revision,
 * hash, size, compression flag and last modifier, a subset of the fields sent when a file is added
 * to a tag.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesContentUpdatedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<FileContentUpdatedArgs> Files { get; set; }

}

public class FileContentUpdatedArgs
{
    public string Id { get; set; }
    public int Rev { get; set; }
    public string Md5 { get; set; }
    public long ContentSize { get; set; }
    public bool IsCompressed { get; set; }
    public string Md5Local { get; set; }
    public long? ContentSizeLocal { get; set; }
    public string LastModifiedBy { get; set; }
    public string LastModifiedByDisplayName { get; set; }
    public string LastModifiedByPrincipalName { get; set; }
    public DateTime? LastModifiedTimestamp { get; set; }
}
