/*
 * Reports a workflow's overall status along with the processing status of each file.
 */
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class WorkflowStatusChangedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string WorkflowId { get; set; }
    public string Status { get; set; }
    public FilesProcessingStatusesViewModel FilesProcessingStatuses { get; set; }
}

/// <summary>
/// A named List subclass, so serializers treat it as a plain array of file id and status pairs.
/// </summary>
public class FilesProcessingStatusesViewModel : List<FileProcessingStatusViewModel>
{
    public FilesProcessingStatusesViewModel()
    {
    }

    /// <summary>
    /// Copies the given statuses into the new list; a null sequence makes the List base constructor
    /// throw.
    /// </summary>
    public FilesProcessingStatusesViewModel(IEnumerable<FileProcessingStatusViewModel> filesProcessingStatus) : base(
        filesProcessingStatus)
    {
    }
}

public class FileProcessingStatusViewModel
{
    public string FileId { get; set; }
    public string Status { get; set; }
}
