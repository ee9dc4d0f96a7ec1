namespace TerCldapi.FilesystemUtilities
{
    /// <summary>
    /// a dirsyncmode defines what direction filesync will transfer the files
    /// </summary>
    public enum DirSyncMode { Download, Upload, UpAndDown, None, Default };
	/// <summary>
	/// Used to tell if the  file sitll has a download queued or downloading
	/// </summary>
    public enum SyncStatus { Downloading, Uploading, WaitingUpload, Locking, Unlocking, Renaming, Deleting};
}
