/*
 * Declares asynchronous notifications for contract and post changes in a project, with added,
 * updated and removed variants of each, plus a metrix file update.
 */
using System.Threading.Tasks;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.Projects;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Interfaces;

public interface IProjectsNotificationsHub
{
    Task ContractsAddedEvent(ContractsAddedEvent contractsAddedEvent);
    Task ContractsUpdatedEvent(ContractsUpdatedEvent contractsUpdatedEvent);
    Task ContractsRemovedEvent(ContractsRemovedEvent contractsRemovedEvent);
    Task PostsAddedEvent(PostsAddedEvent postsAddedEvent);
    Task PostsUpdatedEvent(PostsUpdatedEvent postsUpdatedEvent);
    Task PostsRemovedEvent(PostsRemovedEvent postsRemovedEvent);
    /// <summary>
    /// The payload carries only tenant and project ids and no file content.
    /// </summary>
    Task MetrixFileUpdatedEvent(MetrixFileUpdatedEvent massReportFileUpdatedEvent);
}
