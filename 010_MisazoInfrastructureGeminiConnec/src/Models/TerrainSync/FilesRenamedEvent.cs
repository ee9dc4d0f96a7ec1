/*
 * Reports renamed files in a tag with their new name and path, the revision after renaming and who
 * made the change; LastModifiedTimestamp is non-nullable here, whereas content updates send it as
 * nullable.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesRenamedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<FileRenamedArgs> Files { get; set; }

}

public class FileRenamedArgs
{
    public string Id { get; set; }
    public int Rev { get; set; }
    public string Name { get; set; }
    public string Path { get; set; }
    public string LastModifiedBy { get; set; }
    public string LastModifiedByDisplayName { get; set; }
    public string LastModifiedByPrincipalName { get; set; }
    public DateTime LastModifiedTimestamp { get; set; }
}
