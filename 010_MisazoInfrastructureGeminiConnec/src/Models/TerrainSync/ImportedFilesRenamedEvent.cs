/*
 * Reports a batch of renamed imported files in a machine control tag; each change gives the
 * renamed file id, its new name and related as-built file ids, and one timestamp covers the whole
 * batch.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class ImportedFilesRenamedEvent
{
    public string TenantUniqueId { get; set; }

    public string ProjectId { get; set; }

    public string MachineControlTagId { get; set; }

    public List<ImportedFileRenamedArgs> FileChanges { get; set; }

    public DateTimeOffset RenamedAtTimestamp { get; set; }
}

public class ImportedFileRenamedArgs
{
    public string RenamedFileId { get; set; }

    public string NewName { get; set; }

    public List<string> AsBuiltFileIds { get; set; }
}
