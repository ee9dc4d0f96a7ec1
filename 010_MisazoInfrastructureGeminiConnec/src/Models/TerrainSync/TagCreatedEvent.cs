/*
 * Announces a new tag in a project with its category, display name and client metadata, the last
 * kept as an unparsed string.
 */
namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class TagCreatedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public string Category { get; set; }
    public string DisplayName { get; set; }
    public string ClientMetadata { get; set; }
}
