/*
 * Reports files in a tag that were unlocked, carrying only each file's id and unlock time, with no
 * record of who unlocked it.
 */
using System;
using System.Collections.Generic;

namespace Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

public class FilesUnlockedEvent
{
    public string TenantUniqueId { get; set; }
    public string ProjectId { get; set; }
    public string TagId { get; set; }
    public List<FileUnlockedArgs> Files { get; set; }
}

public class FileUnlockedArgs
{
    public string Id { get; set; }
    public DateTime UnlockTimestamp { get; set; }
}
