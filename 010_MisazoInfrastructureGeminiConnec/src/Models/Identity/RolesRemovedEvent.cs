/*
 * Mirrors RolesAddedEvent for revocations and reuses the same project-paired permission and role
 * entries.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Identity;

public class RolesRemovedEvent
{
    public string TenantUniqueId { get; set; }
    public List<PermissionProjectPair> ProjectPermissionsRemoved { get; set; }
    public List<RoleProjectPair> ProjectRolesRemoved { get; set; }
}
