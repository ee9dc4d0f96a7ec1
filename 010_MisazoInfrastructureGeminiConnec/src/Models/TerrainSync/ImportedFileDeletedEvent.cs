/*
 * Reports deletion of an imported file in a machine control tag, listing the as-built file ids
 * associated with it and when the deletion happened.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class ImportedFileDeletedEvent
{
    public string TenantUniqueId { get; set; }

    public string ProjectId { get; set; }

    public string MachineControlTagId { get; set; }

    public string DeletedFileId { get; set; }

    public List<string> AsBuiltFileIds { get; set; }

    public DateTimeOffset DeletedAtTimestamp { get; set; }
}
