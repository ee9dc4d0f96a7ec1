/*
 * Keeps one connection to the data server's hubs/data hub and turns each incoming terrain sync
 * message into a typed event. Tag subscriptions are remembered in a list guarded by _mutex, so
 * EnsureConnected can send them again after each new connect. Hub calls go through Invoke, which
 * waits for them, drops them while not connected and logs failures instead of throwing.
 * EnsureConnected likewise only logs a failed start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Misazo.Infrastructure.GeminiConnected.SignalR.Interfaces;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

namespace TerProAdmModule
{
    /// <summary>
    /// The connection to the data server's notification hub (hubs/data). It raises one event per
    /// terrain sync message and keeps the tag subscriptions, which it renews on each connect.
    /// </summary>
    public class SignalRConnection
    {
        /// <summary>
        /// Built without an automatic reconnect policy, so after Closed it stays Disconnected until
        /// EnsureConnected starts it again.
        /// </summary>
        private readonly HubConnection _connection;
        private readonly object _mutex = new object();
        /// <summary>
        /// Each entry holds the tenant, project and tag id in the order the hub's SubscribeToTag
        /// takes them. Duplicates are kept and are sent again.
        /// </summary>
        private readonly List<string[]> _tagSubscriptions = new List<string[]>();

        public event Action<DisconnectEvent> OnDisconnect;
        public event Action<FilesAddedToTagEvent> OnFilesAddedToTag;
        public event Action<FilesRemovedFromTagEvent> OnFilesRemovedFromTag;
        public event Action<FilesRenamedEvent> OnFilesRenamed;
        public event Action<FilesContentUpdatedEvent> OnFilesContentUpdated;
        public event Action<FilesLockedEvent> OnFilesLocked;
        public event Action<FilesUnlockedEvent> OnFilesUnlocked;
        public event Action<WorkflowStatusChangedEvent> OnWorkflowStatusChanged;
        public event Action<FileMarkedAsImportedEvent> OnFileMarkedAsImported;
        public event Action<ImportedFilesRenamedEvent> OnImportedFilesRenamed;
        public event Action<ImportedFileDeletedEvent> OnImportedFileDeleted;
        public event Action<JobStatusChangedEvent> OnJobStatusChanged;

        /// <summary>
        /// accessToken gives the sign-in token for each connect.
        /// </summary>
        public SignalRConnection(string baseUrl, Func<string> accessToken)
        {
            _connection = new HubConnectionBuilder()
                .WithUrl(new Uri(new Uri(baseUrl), "hubs/data"), options => options.AccessTokenProvider = () => Task.FromResult(accessToken()))
                .Build();
            // OnDisconnect runs inside the Closed callback. The handler returns a completed task
            // because it does no async work.
            _connection.Closed += exception =>
            {
                OnDisconnect?.Invoke(new DisconnectEvent(exception));
                return Task.CompletedTask;
            };
            // Handlers are bound before any start, each under its IDataNotificationsHub member
            // name, so messages are routed from the first connect on.
            _connection.On<FilesAddedToTagEvent>(nameof(IDataNotificationsHub.FilesAddedToTagEvent), e => OnFilesAddedToTag?.Invoke(e));
            _connection.On<FilesRemovedFromTagEvent>(nameof(IDataNotificationsHub.FilesRemovedFromTagEvent), e => OnFilesRemovedFromTag?.Invoke(e));
            _connection.On<FilesRenamedEvent>(nameof(IDataNotificationsHub.FilesRenamedEvent), e => OnFilesRenamed?.Invoke(e));
            _connection.On<FilesContentUpdatedEvent>(nameof(IDataNotificationsHub.FilesContentUpdatedEvent), e => OnFilesContentUpdated?.Invoke(e));
            _connection.On<FilesLockedEvent>(nameof(IDataNotificationsHub.FilesLockedEvent), e => OnFilesLocked?.Invoke(e));
            _connection.On<FilesUnlockedEvent>(nameof(IDataNotificationsHub.FilesUnlockedEvent), e => OnFilesUnlocked?.Invoke(e));
            _connection.On<WorkflowStatusChangedEvent>(nameof(IDataNotificationsHub.WorkflowStatusChangedEvent), e => OnWorkflowStatusChanged?.Invoke(e));
            _connection.On<FileMarkedAsImportedEvent>(nameof(IDataNotificationsHub.FileMarkedAsImportedEvent), e => OnFileMarkedAsImported?.Invoke(e));
            _connection.On<ImportedFilesRenamedEvent>(nameof(IDataNotificationsHub.ImportedFilesRenamedEvent), e => OnImportedFilesRenamed?.Invoke(e));
            _connection.On<ImportedFileDeletedEvent>(nameof(IDataNotificationsHub.ImportedFileDeletedEvent), e => OnImportedFileDeleted?.Invoke(e));
            _connection.On<JobStatusChangedEvent>(nameof(IDataNotificationsHub.JobStatusChangedEvent), e => OnJobStatusChanged?.Invoke(e));
        }

        public HubConnectionState ConnectionState
        {
            get { return _connection.State; }
        }

        /// <summary>
        /// Connects when disconnected and subscribes the kept tags again. A failure is logged; the
        /// next call tries again.
        /// </summary>
        public void EnsureConnected()
        {
            lock (_mutex)
            {
                // Connecting, Connected and Reconnecting all return here, so a start already under
                // way is not begun twice.
                if (_connection.State != HubConnectionState.Disconnected)
                {
                    return;
                }
                try
                {
                    // The lock is held while waiting, so SubscribeToTag's list update and
                    // ClearTagSubscriptions wait until the start ends.
                    Task.Run(() => _connection.StartAsync()).GetAwaiter().GetResult();
                    foreach (string[] tag in _tagSubscriptions)
                    {
                        Invoke("SubscribeToTag", tag);
                    }
                }
                catch (Exception e)
                {
                    ValroLor.Logger.Warn("SignalR: connecting failed", e);
                }
            }
        }

        public void SubscribeToTag(string tenantUniqueId, string projectId, string tagId)
        {
            string[] tag = { tenantUniqueId, projectId, tagId };
            lock (_mutex)
            {
                // Kept even while disconnected, so the next EnsureConnected sends it.
                _tagSubscriptions.Add(tag);
            }
            Invoke("SubscribeToTag", tag);
        }

        public void ClearTagSubscriptions()
        {
            List<string[]> tags;
            lock (_mutex)
            {
                // Copies and clears under the lock, then unsubscribes outside it, so a connect
                // that starts meanwhile resends none of these tags.
                tags = _tagSubscriptions.ToList();
                _tagSubscriptions.Clear();
            }
            foreach (string[] tag in tags)
            {
                Invoke("UnsubscribeFromTag", tag);
            }
        }

        public void SubscribeToJob(string tenantUniqueId, string projectId, string jobId)
        {
            // Job and workflow subscriptions are not remembered, so a new connect does not send
            // them again.
            Invoke("SubscribeToJob", tenantUniqueId, projectId, jobId);
        }

        public void SubscribeToWorkFlow(string tenantUniqueId, string projectId, string workflowId)
        {
            Invoke("SubscribeToWorkFlow", tenantUniqueId, projectId, workflowId);
        }

        /// <summary>
        /// Calls a hub method and waits for it, so the subscription holds before the caller goes
        /// on. Without a connection nothing is sent. The call runs on the thread pool, so a wait on a
        /// UI thread cannot deadlock on its synchronisation context.
        /// </summary>
        private void Invoke(string method, params string[] args)
        {
            // Any state other than Connected drops the call without notice.
            if (_connection.State != HubConnectionState.Connected)
            {
                return;
            }
            try
            {
                // Each string becomes one hub argument, since InvokeCoreAsync takes them as an
                // object array.
                Task.Run(() => _connection.InvokeCoreAsync(method, args.Cast<object>().ToArray())).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                ValroLor.Logger.Warn($"SignalR: {method} failed", e);
            }
        }
    }
}
