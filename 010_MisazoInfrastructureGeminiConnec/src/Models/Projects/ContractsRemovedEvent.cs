/*
 * Identifies removed contracts by id only, scoped to a tenant and project.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class ContractsRemovedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public List<string> ContractIds { get; set; }
}
