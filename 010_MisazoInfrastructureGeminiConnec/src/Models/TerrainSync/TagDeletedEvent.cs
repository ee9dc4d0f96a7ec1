/*
 * Announces a tag's deletion, identified by tenant, project and tag id.
 */
namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class TagDeletedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
}
