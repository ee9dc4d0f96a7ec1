/*
 * Signals a project's metrix file change, carrying only tenant and project ids.
 */
namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class MetrixFileUpdatedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
}
