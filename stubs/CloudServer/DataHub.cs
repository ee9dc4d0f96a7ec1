// Stand-in for the cloud data server: its notification hub. Clients join a group per tag, job or
// workflow; endpoints push 010's IDataNotificationsHub messages to those groups through
// IHubContext<DataHub, IDataNotificationsHub>, e.g. Clients.Group(DataHub.TagGroup(...)).
using Microsoft.AspNetCore.SignalR;
using Misazo.Infrastructure.GeminiConnected.SignalR.Interfaces;

namespace CloudServer
{
    public class DataHub : Hub<IDataNotificationsHub>
    {
        public static string TagGroup(string tenantUniqueId, string projectId, string tagId) => $"tag/{tenantUniqueId}/{projectId}/{tagId}";

        public static string JobGroup(string tenantUniqueId, string projectId, string jobId) => $"job/{tenantUniqueId}/{projectId}/{jobId}";

        public static string WorkFlowGroup(string tenantUniqueId, string projectId, string workflowId) => $"workflow/{tenantUniqueId}/{projectId}/{workflowId}";

        public Task SubscribeToTag(string tenantUniqueId, string projectId, string tagId)
        {
            return Groups.AddToGroupAsync(Context.ConnectionId, TagGroup(tenantUniqueId, projectId, tagId));
        }

        public Task UnsubscribeFromTag(string tenantUniqueId, string projectId, string tagId)
        {
            return Groups.RemoveFromGroupAsync(Context.ConnectionId, TagGroup(tenantUniqueId, projectId, tagId));
        }

        public Task SubscribeToJob(string tenantUniqueId, string projectId, string jobId)
        {
            return Groups.AddToGroupAsync(Context.ConnectionId, JobGroup(tenantUniqueId, projectId, jobId));
        }

        public Task SubscribeToWorkFlow(string tenantUniqueId, string projectId, string workflowId)
        {
            return Groups.AddToGroupAsync(Context.ConnectionId, WorkFlowGroup(tenantUniqueId, projectId, workflowId));
        }
    }
}
