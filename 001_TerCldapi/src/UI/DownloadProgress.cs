namespace TerCldapi.UI
{
    /// <summary>
    /// Progress column values below 0 for a download that is not running (0 - 100 is percent).
    /// </summary>
    public enum DownloadProgress
    {
        InActiveProgress = DataGridViewProgressCell.ProgressNotStarted,
        DownloadFailed = DataGridViewProgressCell.ProgressFailed,
    }
}
