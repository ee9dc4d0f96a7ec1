using System;

namespace TerCldapi
{
    /// <summary>
    /// Enum ProgressEventType.
    /// </summary>
    public enum ProgressEventType { DeleteProgressBar, Download, Upload }
    /// <summary>
    /// Event StatusEventType.
    /// </summary>
    public enum StatusEventType { HandlePendingTasks, Download, Upload, Rename, Locked, Unlocked, Deleted, Swap, CorruptFile, DownloadFailed, PathTooLong, ConnectionStatus, ProjectCacheUpdated, DirModelReloaded }
    /// <summary>
    /// Selects which mode the include-folder form opens in.
    /// </summary>
    public enum IncludeFolderFormType { ManageIncludeFolders, ImportFiles, IncludeFoldersForUsers }
    /// <summary>
    /// Lock state of a file as seen by this user; Unknown covers cases where the state could not be
    /// determined.
    /// </summary>
    public enum LockStatus { NotLocked, LockedByMe, LockedByOther, NotInProject, Unknown };

	/// <summary>
	/// Defines the type for progress callbacks.
	/// </summary>
	/// <param name="type">What kind of operation the progress concerns</param>
	/// <param name="progress">progress value, 0.0 - 100.0</param>
	/// <param name="title">Title, usually the name of the file we are currently handling</param>
	public delegate void ProgressAction(ProgressEventType type, double progress, String title);
    /// <summary>
    /// Defines the type for status event callbacks.
    /// </summary>
    /// <param name="type">What we are doing, e.g. uploading or locking something</param>
    /// <param name="status">Status/result of the operation we are reporting</param>
    /// <param name="responseid">Response id related to the event</param>
    public delegate void StatusAction(StatusEventType type, int status, String responseid);
}
