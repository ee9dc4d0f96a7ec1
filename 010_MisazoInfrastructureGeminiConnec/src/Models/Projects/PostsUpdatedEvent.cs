/*
 * Sends updated posts in the same shape as added ones, since PostUpdatedArgs inherits every field
 * of PostAddedArgs unchanged.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

public class PostsUpdatedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public List<PostUpdatedArgs> Posts { get; set; }
}

public class PostUpdatedArgs : PostAddedArgs
{
}
