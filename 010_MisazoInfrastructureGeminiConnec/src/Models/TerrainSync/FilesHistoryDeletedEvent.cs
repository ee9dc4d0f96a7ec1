/*
 * Identifies files in a tag whose history was deleted, by id only, scoped to tenant and project.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesHistoryDeletedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<string> FilesIds { get; set; }
}
