/*
 * Records that one file in a tag was imported into another file, naming the importer by id,
 * principal name and display name; the DateTimeOffset timestamp keeps its UTC offset.
 */
using System;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FileMarkedAsImportedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public string FileId { get; set; }
    public string ImportedBy { get; set; }
    public string ImportedByPrincipalName { get; set; }
    public string ImportedByDisplayName { get; set; }
    public string ImportedToFileId { get; set; }
    public string ImportedToFileName { get; set; }
    public DateTimeOffset ImportedAtTimestamp { get; set; }
}
