/*
 * Identifies files removed from a tag by id only, scoped to tenant, project and tag.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesRemovedFromTagEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<string> FilesIds { get; set; }
}
