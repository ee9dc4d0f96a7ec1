/*
 * Identifies removed posts by id only, scoped to a tenant and project.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class PostsRemovedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public List<string> PostsIds { get; set; }
}
