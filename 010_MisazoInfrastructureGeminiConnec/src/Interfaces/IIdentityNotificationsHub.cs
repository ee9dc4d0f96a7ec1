/*
 * Declares two asynchronous notifications for role and permission changes, each sending one
 * payload grouped per project.
 */
using System.Threading.Tasks;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.Identity;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Interfaces;

public interface IIdentityNotificationsHub
{
    Task RolesAddedEvent(RolesAddedEvent rolesAddedEvent);
    Task RolesRemovedEvent(RolesRemovedEvent rolesRemovedEvent);
}
