/*
 * Describes roles and permissions granted in a tenant, each entry pairing a project id with a role
 * or permission name; RolesRemovedEvent reuses both pair types.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Identity;

public class RolesAddedEvent
{
    public string TenantUniqueId { get; set; }
    public List<PermissionProjectPair> ProjectPermissionsAdded { get; set; }
    public List<RoleProjectPair> ProjectRolesAdded { get; set; }
}

public class RoleProjectPair
{
    public string ProjectId { get; set; }
    public string RoleName { get; set; }
}

public class PermissionProjectPair
{
    public string ProjectId { get; set; }
    public string PermissionName { get; set; }
}
