/*
 * Describes contracts added to a project, each with identity, customer, dates, status and an
 * optional link to a related contract. A contract may carry a post number plan: Parts sets the
 * format of each segment of a post number (length bounds, numeric flag, illegal characters,
 * separators), while PartCodes lists the allowed codes as a tree in which each code node nests its
 * own child codes.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class ContractsAddedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public List<ContractAddedArgs> Contracts { get; set; }
}

public class ContractAddedArgs
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Prefix { get; set; }
    public string Number { get; set; }
    public string CustomerName { get; set; }
    /// <summary>
    /// Nullable, so a missing value stays distinct from false, unlike IsDefault below.
    /// </summary>
    public bool? IsFinalized { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
    public string OwnerUniqueId { get; set; }
    public RelatedContractArgs RelatedContract { get; set; }
    public string Standard { get; set; }
    public string Type { get; set; }
    public string Status { get; set; }
    public PostNumberPlanArgs PostNumberPlan { get; set; }
    public bool IsDefault { get; set; }
}

public class RelatedContractArgs
{
    public string Id { get; set; }
    public string Status { get; set; }
}

public class PostNumberPlanArgs
{
    public List<PostNumberPlanPartDefinitionArgs> Parts { get; set; }
    public List<PostNumberPlanPartCodeHierarchyArgs> PartCodes { get; set; }
}

public class PostNumberPlanPartDefinitionArgs
{
    public string Type { get; set; }
    public string Name { get; set; }
    public bool Numeric { get; set; }
    public int MinLength { get; set; }
    public int MaxLength { get; set; }
    public string IllegalCharacters { get; set; }
    public string SeparatorBefore { get; set; }
    public string SeparatorAfter { get; set; }
}

public class PostNumberPlanPartCodeHierarchyArgs
{
    public string Type { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Child codes of this node; the recursion lets the hierarchy go to any depth.
    /// </summary>
    public List<PostNumberPlanPartCodeHierarchyArgs> PostPartCodes { get; set; }
}
