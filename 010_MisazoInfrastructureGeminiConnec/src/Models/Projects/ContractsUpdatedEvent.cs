/*
 * Sends updated contracts in the full shape of added ones, since ContractUpdatedArgs inherits
 * every field and adds none.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class ContractsUpdatedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public List<ContractUpdatedArgs> Contracts { get; set; }
}

public class ContractUpdatedArgs : ContractAddedArgs
{
}
