/*
 * Declares the asynchronous notifications for data changes: unit location updates and events about
 * files, tags, jobs, workflows and imported files. Each method takes one payload object from the
 * Models namespaces and returns a Task, so a sender can await each push on its own; nothing here
 * links or orders the calls.
 */
using System.Threading.Tasks;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.Insights;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Interfaces;

public interface IDataNotificationsHub
{
    /// <summary>
    /// Carries a batch of unit positions for one project in a single call rather than one call per
    /// unit.
    /// </summary>
    Task UnitsLocationsUpdate(UnitsLocationsUpdate locationsUpdate);
    Task FilesAddedToTagEvent(FilesAddedToTagEvent filesAddedToTagEvent);
    Task FilesRemovedFromTagEvent(FilesRemovedFromTagEvent fileRemovedFromTagEvent);
    Task FilesContentUpdatedEvent(FilesContentUpdatedEvent filesContentUpdatedEvent);
    Task FilesLockedEvent(FilesLockedEvent filesLockedEvent);
    Task FilesRenamedEvent(FilesRenamedEvent filesRenamedEvent);
    Task FilesUnlockedEvent(FilesUnlockedEvent filesUnlockedEvent);
    Task FileMarkedAsImportedEvent(FileMarkedAsImportedEvent fileMarkedAsImportedEvent);
    Task JobStatusChangedEvent(JobStatusChangedEvent jobStatusChangedEvent);
    Task TagDeletedEvent(TagDeletedEvent tagDeletedEvent);
    Task WorkflowStatusChangedEvent(WorkflowStatusChangedEvent workflowStatusChangedEvent);
    Task FilesHistoryDeletedEvent(FilesHistoryDeletedEvent filesHistoryDeletedEvent);
    Task TagCreatedEvent(TagCreatedEvent tagCreatedEvent);
    Task ImportedFileDeletedEvent(ImportedFileDeletedEvent importedFileDeletedEvent);
    Task ImportedFilesRenamedEvent(ImportedFilesRenamedEvent importedFilesRenamedEvent);
}
