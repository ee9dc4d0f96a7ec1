using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using TerCldapi.ApiModels;
using TerCldapi.Exceptions;
using TerCldapi.FilesystemUtilities;
using TerCldapi.Utils;
using TerProAdmModule;
using TerProAdmModule.ApiModels;
using Project = TerCldapi.ApiModels.Project;

using Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

namespace TerCldapi
{
	/// <summary>
	/// Methods run on UI threads, on background sync threads and inside Task.Run workers, so shared
	/// state is guarded by locks on _remoteProject, _localCache and the plain collections, or kept
	/// in concurrent dictionaries keyed by local path, ignoring case.
	/// </summary>
	public class CldTag
	{
		public CldTag(CldApi dataApi)
		{
			_dataApi = dataApi;
		}

		/// <summary>
		/// Holds the project and tag ids as well as every server call, so ProjectId, TagId and
		/// BaseUrl read through to it, and SetProjectId and SetTagId change what this object syncs.
		/// </summary>
		private CldApi _dataApi;

		private TagCategory _tagCategory = TagCategory.Undefined;

		public TagCategory TagCategory => _tagCategory;

		private static readonly int _compressionThreshold = (int)Math.Pow(1024, 2) * 10; // Should be the same as threashold used when importing as built in the WebClient
		/// <summary>
		/// 2 × 1024 × 1024 = 2,097,152 bytes; only files larger than this are sent or fetched as
		/// patches, in both UploadFile and DownloadFile.
		/// </summary>
		private static readonly int _patchFileThreshold = (int)Math.Pow(1024, 2) * 2;
		/// <summary>
		/// 1024 bytes; a patch is skipped when the existing copy it would build on is at or below
		/// this size, for example a 900-byte local file always gets a full download.
		/// </summary>
		private static readonly int _tooSmallToPatchThreshold = 1024;

		/// <summary>
		/// True once _dataApi holds a non-empty tag id; CloseProject sets it back to null, which
		/// makes this false again.
		/// </summary>
		public bool IsActive => !string.IsNullOrEmpty(TagId);

		public string TenantUniqueId => _dataApi.TenantUniqueId;
		/// <summary>
		/// Dowork is raised by StartSyncDir and cleared by StopSyncDir; Dowork_is_syncing is polled
		/// every 100 ms by UnlockAllFilesLockedByMe and WaitForAllTasks, which wait while it is
		/// true.
		/// </summary>
		public bool Dowork { get; set; }

		public bool Dowork_is_syncing { get; set; }
		/// <summary>
		/// Wildcard patterns for file names that DownSyncFiles may download during SyncFiles;
		/// SyncAsBuiltFiles only runs when this is null.
		/// </summary>
		public List<string> DownloadFilter { get; set; }
		public List<string> FileIgnoreFilter { get; set; }
		public List<string> DirectoryIgnoreFilter { get; set; }

		/// <summary>
		/// ETag of the last listing, sent with the next listing request so the server can report
		/// that nothing changed; CloseProject clears it so the next fetch is a full one.
		/// </summary>
		public string EtagForProjectFiles { get; set; }

		public CldApi Api => _dataApi;
		public string ProjectId => _dataApi.ProjectId;

		public string TagId => _dataApi.TagId;

		public string BaseUrl => _dataApi.BaseUrl;

		/// <summary>
		/// Remote paths are resolved against ProjectLocalRootPath, while ProjectPartitionRootPath
		/// holds the directory model file, the cache folder and the default include folders.
		/// </summary>
		public string ProjectLocalRootPath { get; private set; }

		public string ProjectPartitionRootPath { get; set; }

		/// <summary>
		/// Checked between steps of the background passes so they return early; StopSyncDir and
		/// WaitForAllTasks set it, and nothing in this class sets it back to false.
		/// </summary>
		public bool ExitworkInBackroundThread { get; set; }

		private UserDetails _userDetails;

		private string _tagName;

		/// <summary>
		/// Stays null until InitializeDirectoryModel runs; while it is null, downloads and uploads
		/// are not filtered by folder rules and the directory model file gets no special handling.
		/// </summary>
		public DirectoryModel DirectoryModel;

		/// <summary>
		/// Null until SetUserDetails is called; a null id then equals a null lockedBy, so unlocked
		/// files compare as "locked by me" in the checks that use this.
		/// </summary>
		public string CurrentLoggedInUserId => _userDetails?.userUniqueId;
		/// <summary>
		/// Full path of the shared include-folder file inside the partition root; both stores look
		/// it up by name through this path.
		/// </summary>
		public string IncludeFolderFullPathToFileName => Path.Combine(ProjectPartitionRootPath, s_DirModelFileName);
		private static readonly string s_DirModelFileName = ".CldIncludeFolders.json";


		/// <summary>
		/// Time of the last full listing fetch; setting it back to default makes the next
		/// UpdateRemoteProject fetch again, which is how InvalidateRemoteProject works.
		/// </summary>
		private DateTime _lastRemoteProjectTimestamp;

		/// <summary>
		/// Paths that failed during sync, kept without case duplicates for the UI; DownSyncFiles
		/// clears the first list at the start of each pass, while the path-too-long list is only
		/// cleared through ClearPathTooLongExceptions.
		/// </summary>
		private List<string> m_downSyncFileExceptions = new List<string>();
		private List<string> m_pathTooLongExceptions = new List<string>();

		/// <summary>
		/// _remoteProject also serves as the lock object for revision checks and listing refreshes,
		/// and _localCache as the lock while the cache is compared or loaded.
		/// </summary>
		private TerCldMemStorage _remoteProject = new TerCldMemStorage();
		private TerCldMemStorage _localCache = new TerCldMemStorage();
		/// <summary>
		/// Opened with FileShare.None by LoadLocalCache and held until CloseProject, so
		/// SaveLocalCache always writes to the same open file.
		/// </summary>
		private FileStream _localCacheStream;

		//ConcurrentDictionary<string, SyncStatus> locks: TryAdd() fails if file already there
		public ConcurrentDictionary<string, SyncStatus> FilesInSync { get; private set; } = new ConcurrentDictionary<string, SyncStatus>(System.StringComparer.CurrentCultureIgnoreCase);

		/// <summary>
		/// Counters of files and bytes left to transfer, updated during downloads and uploads and
		/// reported through the HandlePendingTasks status.
		/// </summary>
		public FileSyncStatus FileSyncStatus { get; set; } = new FileSyncStatus();

		/// <summary>
		/// Background tasks started by UnlockFiles; UploadFiles does nothing while any of them is
		/// still running.
		/// </summary>
		private List<System.Threading.Tasks.Task> m_UnlockFileTasksRunning = new List<System.Threading.Tasks.Task>();
		/// <summary>
		/// Ids of files removed from the tag whose local copies were not yet deleted; DownSyncFiles
		/// retries them at the start of every pass.
		/// </summary>
		private HashSet<string> m_fileRemovalQueue = new HashSet<string>();
		/// <summary>
		/// Maps each local path waiting for download to its count of failed attempts; a path at the
		/// configured maximum is not retried until ClearDownloadAttempts resets it.
		/// </summary>
		public ConcurrentDictionary<string, int> m_downloadQueue = new ConcurrentDictionary<string, int>(System.StringComparer.CurrentCultureIgnoreCase);
		/// <summary>
		/// Paths uploaded as part of an unlock; entries only live for the duration of that upload.
		/// </summary>
		public ConcurrentDictionary<string, byte> m_versionedUploadQueue = new ConcurrentDictionary<string, byte>(System.StringComparer.CurrentCultureIgnoreCase);
		/// <summary>
		/// Paths changed on disk and waiting for an unversioned upload; the byte value carries no
		/// meaning, the dictionary is used as a concurrent set.
		/// </summary>
		public ConcurrentDictionary<string, byte> m_unversionedUploadQueue = new ConcurrentDictionary<string, byte>(System.StringComparer.CurrentCultureIgnoreCase);
		/// <summary>
		/// Set by SetStartedInFieldMode; passed to the directory model checks and stops
		/// SetupDirectoryWatcher from creating a watcher.
		/// </summary>
		private bool m_isStartedInFieldMode = false;

		/// <summary>
		/// Runs one full foreground cycle: a background down-sync with DownloadFilter, then the
		/// upload queue, then a save of the cache if it changed; any exception is logged and
		/// swallowed so a repeating caller keeps going.
		/// </summary>
		public void SyncFiles(StatusAction sa, SignalRConnection signalR)
		{
			try
			{
				DownSyncFiles(null, sa, out _, DownloadFilter, null, signalR, true);
				UploadFiles(sa, signalR);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(SyncFiles), e);
				ValroLor.Logger.Error("SyncFiles error", e);
			}
		}

		/// <summary>
		/// Only a down-sync and save, with no uploads; the early return means it does nothing
		/// whenever any DownloadFilter is set.
		/// </summary>
		public void SyncAsBuiltFiles(StatusAction sa, SignalRConnection signalR)
		{
			try
			{
				if (DownloadFilter != null)
				{
					return;
				}

				DownSyncFiles(null, sa, out _, DownloadFilter, null, signalR, true);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(SyncAsBuiltFiles), e);
				ValroLor.Logger.Error("SyncAsBuiltFiles error", e);
			}
		}

		public PartitionTag GetPartitionInfo(string projectId, string partitionId, out int responsecode)
		{
			return _dataApi.GetPartitionInfo(projectId, partitionId, out responsecode);
		}

		/// <summary>
		/// Reads the partition, changes only versionMajor, and writes the metadata back with the
		/// current display name; responsecode ends up holding the result of the write.
		/// </summary>
		public void SetPartitionVersion(string projectId, string partitionId, int versionMajor, out int responsecode)
		{
			PartitionTag tag = _dataApi.GetPartitionInfo(projectId, partitionId, out responsecode);
			if (tag.clientMetadata != null)
			{
				tag.clientMetadata.versionMajor = versionMajor;
			}
			else
			{
				tag.clientMetadata = new PartitionMetadata() { versionMajor = versionMajor };
			}

			_dataApi.SetPartitionMetadata(projectId, partitionId, tag.displayName, tag.clientMetadata, out responsecode);
		}

		/// <summary>
		/// Returns true with 200 without downloading when the current user holds the lock on the
		/// file, so local edits are not overwritten, or when there is no directory model to reload;
		/// otherwise it claims the path, downloads, and reloads the model, returning false if the
		/// path is already claimed or anything throws.
		/// </summary>
		private bool DownloadAndReloadDirModel(FileWithMetaData remoteFile, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 0;

			if (remoteFile.lockedBy == CurrentLoggedInUserId || DirectoryModel == null)
			{
				responsecode = 200;
				return true;
			}

			try
			{
				string fullPathToFile = CldApi.GetFullPathInsideProjectLocalRootPath(remoteFile, ProjectLocalRootPath);

				using (ScopeGuard syncGuard = SetFileAsSyncingScoped(fullPathToFile, SyncStatus.Downloading))
				{
					if (syncGuard == null)
					{
						return false;
					}

					// The cached entry is passed on so DownloadFile can choose a patch based on
					// the copy already on disk.
					FileWithMetaData localCachedFile = FindFileInProjectById(_localCache, remoteFile.metadata.id);

					DownloadFile(fullPathToFile, remoteFile, localCachedFile, signalR, out responsecode);
					sa?.Invoke(StatusEventType.Download, 200, fullPathToFile);
					ReloadDirectoryModel(sa, signalR);
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The revision is recorded first, so the lookup that follows sees the event's data; if the
		/// added file is the directory model file, the model is downloaded and reloaded right away.
		/// </summary>
		private void HandleFileAdded(FileAddedToTagArgs file, StatusAction sa, SignalRConnection signalR)
		{
			AddFileRevisionToQueue(file);
			var fileMetaData = FindFileInProjectById(_remoteProject, file.Id);

			if (DirectoryModel != null && fileMetaData != null && string.Equals(fileMetaData.metadata.name, s_DirModelFileName, StringComparison.CurrentCultureIgnoreCase))
			{
				DownloadAndReloadDirModel(fileMetaData, sa, signalR, out _);
			}
		}

		private void HandleFileUpdate(FileContentUpdatedArgs file, StatusAction sa, SignalRConnection signalR)
		{
			AddFileRevisionToQueue(file);
			var fileMetaData = FindFileInProjectById(_remoteProject, file.Id);

			if (DirectoryModel != null && fileMetaData != null && string.Equals(fileMetaData.metadata.name, s_DirModelFileName, StringComparison.CurrentCultureIgnoreCase))
			{
				DownloadAndReloadDirModel(fileMetaData, sa, signalR, out _);
			}
		}

		/// <summary>
		/// When both stores know the id, the local copy is renamed on disk now instead of waiting
		/// for the next DownSyncFiles pass.
		/// </summary>
		private void HandleFileRename(FileRenamedArgs file, StatusAction sa, SignalRConnection signalR)
		{
			AddFileRevisionToQueue(file);
			var fileMetaData = FindFileInProjectById(_remoteProject, file.Id);
			var localCachedMetaData = FindFileInProjectById(_localCache, file.Id);

			if (localCachedMetaData != null && fileMetaData != null)
			{
				HandleFileRename(localCachedMetaData, fileMetaData, sa);
			}

			if (DirectoryModel != null && fileMetaData != null && string.Equals(fileMetaData.metadata.name, s_DirModelFileName, StringComparison.CurrentCultureIgnoreCase))
			{
				DownloadAndReloadDirModel(fileMetaData, sa, signalR, out _);
			}
		}

		/// <summary>
		/// The id is queued before the local delete and only dequeued after it succeeds, so a file
		/// that is open or otherwise undeletable stays queued and DownSyncFiles retries it; an id
		/// missing from the local cache is dequeued at once.
		/// </summary>
		private void HandleFileRemoval(string fileId, StatusAction sa)
		{

			FileWithMetaData fileToRemove = FindFileInProjectById(_remoteProject, fileId);
			if (fileToRemove != null)
			{
				_remoteProject.RemoveFromCache(fileToRemove.metadata.id);
			}

			AddFileRemovalToQueue(fileId);
			FileWithMetaData localCachedFile = FindFileInProjectById(_localCache, fileId);

			if (localCachedFile != null && !DeleteLocalCachedFile(localCachedFile, sa))
			{
				return;
			}

			RemoveFileRemovalFromQueue(fileId);
		}

		/// <summary>
		/// The removal set is locked on every access because event handlers and the sync thread use
		/// it at the same time.
		/// </summary>
		private void AddFileRemovalToQueue(string fileId)
		{
			lock (m_fileRemovalQueue)
			{
				m_fileRemovalQueue.Add(fileId);
			}
		}

		private void RemoveFileRemovalFromQueue(string fileId)
		{
			lock (m_fileRemovalQueue)
			{
				m_fileRemovalQueue.Remove(fileId);
			}
		}

		/// <summary>
		/// Returns a copy so DownSyncFiles can iterate while handlers add or remove ids.
		/// </summary>
		private string[] GetSnapShotOfFileRemovalQueue()
		{
			lock (m_fileRemovalQueue)
			{
				return m_fileRemovalQueue.ToArray();
			}
		}

		/// <summary>
		/// Added events carry the full metadata, so any newer revision is taken directly, not just
		/// the next one, and import fields start empty; for example a known rev 3 with an event rev
		/// 5 stores rev 5, and an event rev 3 is ignored.
		/// </summary>
		private void AddFileRevisionToQueue(FileAddedToTagArgs file)
		{
			lock (_remoteProject)
			{
				var currentRemoteVersion = FindFileInProjectById(_remoteProject, file.Id);
				// If the new file is the revision we already know exists. Skip.
				if ((currentRemoteVersion?.metadata.rev ?? 0) >= file.Rev)
				{
					return;
				}
				_remoteProject.UpdateCache(new FileWithMetaData()
				{
					metadata = new Metadata
					{
						id = file.Id,
						path = file.Path,
						name = file.Name,
						rev = file.Rev,
						contentSize = file.ContentSize,
						contentSizeLocal = file.ContentSizeLocal,
						isCompressed = file.IsCompressed,
						md5 = file.Md5,
						md5Local = file.Md5Local,
						unitName = file.UnitName,
						unitType = file.UnitType,
						vendor = file.Vendor,
						vendorFileId = file.VendorFileId
					},
					lastModifiedBy = file.LastModifiedBy,
					lastModifiedByDisplayName = file.LastModifiedByDisplayName,
					lastModifiedByPrincipalName = file.LastModifiedByPrincipalName,
					lastModifiedTimestamp = file.LastModifiedTimestamp ?? default,
					createdBy = file.CreatedBy,
					createdByDisplayName = file.CreatedByDisplayName,
					createdByPrincipalName = file.CreatedByPrincipalName,
					creationTimestamp = file.CreationTimestamp ?? default,
					lockedBy = file.LockedBy,
					lockedByDisplayName = file.LockedByDisplayName,
					lockedByPrincipalName = file.LockedByPrincipalName,
					lockTimestamp = file.LockTimestamp ?? default,
					importedToFileId = null,
					importedToFileName = null,
					importedBy = null,
					importedByDisplayName = null,
					importedByPrincipalName = null,
					importedAtTimestamp = default,
					importedAtLastChangedTimestamp = default
				});
			}
		}

		/// <summary>
		/// Rename events carry no content fields, so those are copied from the known entry, which
		/// only works when the event is exactly one revision ahead; for example known rev 4 and
		/// event rev 5 merges the rename, while event rev 6 means an event was missed and forces a
		/// full refetch instead.
		/// </summary>
		private void AddFileRevisionToQueue(FileRenamedArgs file)
		{
			lock (_remoteProject)
			{
				FileWithMetaData currentRemoteVersion = FindFileInProjectById(_remoteProject, file.Id);

				int currentRemoteRev = currentRemoteVersion?.metadata.rev ?? 0;

				if (currentRemoteRev >= file.Rev)
				{
					// File in queue is older then already? Then the file is already up to date. Skip.
					return;
				}
				if (currentRemoteRev + 1 < file.Rev)
				{
					// If the file is not exactly one revision newer than the current remote version, update the remote project before renaming.
					InvalidateRemoteProject();
					return;
				}
				// If current remote version is exactly one revision older than the file, then update with the event.
				_remoteProject.UpdateCache(new FileWithMetaData()
				{
					metadata = new Metadata
					{
						id = file.Id,
						path = file.Path, //normally "\\{tagName}"
						name = file.Name,
						rev = file.Rev,
						contentSize = currentRemoteVersion.metadata.contentSize,
						contentSizeLocal = currentRemoteVersion.metadata.contentSizeLocal,
						isCompressed = currentRemoteVersion.metadata.isCompressed,
						md5 = currentRemoteVersion.metadata.md5,
						md5Local = currentRemoteVersion.metadata.md5Local,
						unitName = currentRemoteVersion.metadata.unitName,
						unitType = currentRemoteVersion.metadata.unitType,
						vendor = currentRemoteVersion.metadata.vendor
					},
					lastModifiedBy = file.LastModifiedBy,
					lastModifiedByDisplayName = file.LastModifiedByDisplayName,
					lastModifiedByPrincipalName = file.LastModifiedByPrincipalName,
					lastModifiedTimestamp = file.LastModifiedTimestamp,
					createdBy = currentRemoteVersion.createdBy,
					createdByDisplayName = currentRemoteVersion.createdByDisplayName,
					createdByPrincipalName = currentRemoteVersion.createdByPrincipalName,
					creationTimestamp = currentRemoteVersion.creationTimestamp,
					lockedBy = currentRemoteVersion.lockedBy,
					lockedByDisplayName = currentRemoteVersion.lockedByDisplayName,
					lockedByPrincipalName = currentRemoteVersion.lockedByPrincipalName,
					lockTimestamp = currentRemoteVersion.lockTimestamp,
					importedToFileId = currentRemoteVersion.importedToFileId,
					importedToFileName = currentRemoteVersion.importedToFileName,
					importedBy = currentRemoteVersion.importedBy,
					importedByDisplayName = currentRemoteVersion.importedByDisplayName,
					importedByPrincipalName = currentRemoteVersion.importedByPrincipalName,
					importedAtTimestamp = currentRemoteVersion.importedAtTimestamp,
					importedAtLastChangedTimestamp = currentRemoteVersion.importedAtLastChangedTimestamp
				});
			}
		}

		/// <summary>
		/// Same one-revision rule as for renames, but here path and name come from the known entry
		/// and the content fields (size, md5, compression) come from the event; for example known
		/// rev 2 and event rev 4 invalidates the listing.
		/// </summary>
		private void AddFileRevisionToQueue(FileContentUpdatedArgs file)
		{
			lock (_remoteProject)
			{
				FileWithMetaData currentRemoteVersion = FindFileInProjectById(_remoteProject, file.Id);

				int currentRemoteRev = currentRemoteVersion?.metadata.rev ?? 0;

				if (currentRemoteRev >= file.Rev)
				{
					// File in queue is older then already or same rev. File is already up to date. Skip.
					return;
				}
				if (currentRemoteRev + 1 < file.Rev)
				{
					// If the file is not exactly one revision newer than the current remote version, update the remote project before tagging.
					InvalidateRemoteProject();
					return;
				}
				// If current remote version is exactly one revision older than the file, then update with the event.
				_remoteProject.UpdateCache(new FileWithMetaData()
				{
					metadata = new Metadata
					{
						id = file.Id,
						path = currentRemoteVersion.metadata.path,
						name = currentRemoteVersion.metadata.name,
						rev = file.Rev,
						contentSize = file.ContentSize,
						contentSizeLocal = file.ContentSizeLocal,
						isCompressed = file.IsCompressed,
						md5 = file.Md5,
						md5Local = file.Md5Local,
						unitName = currentRemoteVersion.metadata.unitName,
						unitType = currentRemoteVersion.metadata.unitType,
						vendor = currentRemoteVersion.metadata.vendor
					},
					lastModifiedBy = file.LastModifiedBy,
					lastModifiedByDisplayName = file.LastModifiedByDisplayName,
					lastModifiedByPrincipalName = file.LastModifiedByPrincipalName,
					lastModifiedTimestamp = file.LastModifiedTimestamp ?? default,
					createdBy = currentRemoteVersion.createdBy,
					createdByDisplayName = currentRemoteVersion.createdByDisplayName,
					createdByPrincipalName = currentRemoteVersion.createdByPrincipalName,
					creationTimestamp = currentRemoteVersion.creationTimestamp,
					lockedBy = currentRemoteVersion.lockedBy,
					lockedByDisplayName = currentRemoteVersion.lockedByDisplayName,
					lockedByPrincipalName = currentRemoteVersion.lockedByPrincipalName,
					lockTimestamp = currentRemoteVersion.lockTimestamp,
					importedToFileId = currentRemoteVersion.importedToFileId,
					importedToFileName = currentRemoteVersion.importedToFileName,
					importedBy = currentRemoteVersion.importedBy,
					importedByDisplayName = currentRemoteVersion.importedByDisplayName,
					importedByPrincipalName = currentRemoteVersion.importedByPrincipalName,
					importedAtTimestamp = currentRemoteVersion.importedAtTimestamp,
					importedAtLastChangedTimestamp = currentRemoteVersion.importedAtLastChangedTimestamp
				});
			}
		}

		/// <summary>
		/// Returns a copy so callers can read it while sync threads keep adding.
		/// </summary>
		public List<string> GetPathTooLongExceptions()
		{
			lock (m_pathTooLongExceptions)
			{
				return new List<string>(m_pathTooLongExceptions);
			}
		}

		/// <summary>
		/// Adds the path only if no entry matches it when case is ignored, scanning the list
		/// linearly under the lock.
		/// </summary>
		public void AddPathTooLongException(string fullPathToFile)
		{
			lock (m_pathTooLongExceptions)
			{
				if (!m_pathTooLongExceptions.Any(
						fileIter => string.Equals(fileIter, fullPathToFile, StringComparison.CurrentCultureIgnoreCase)))
				{
					m_pathTooLongExceptions.Add(fullPathToFile);
				}
			}
		}

		public void ClearPathTooLongExceptions()
		{
			lock (m_pathTooLongExceptions)
			{
				m_pathTooLongExceptions.Clear();
			}
		}



		public List<string> GetDownSyncFileExceptions()
		{
			lock (m_downSyncFileExceptions)
			{
				return new List<string>(m_downSyncFileExceptions);
			}
		}

		public void AddDownSyncFileException(string fullPathToFile)
		{
			lock (m_downSyncFileExceptions)
			{
				if (!m_downSyncFileExceptions.Any(
						fileIter => string.Equals(fileIter, fullPathToFile, StringComparison.CurrentCultureIgnoreCase)))
				{
					m_downSyncFileExceptions.Add(fullPathToFile);
				}
			}
		}

		public void ClearDownSyncFileExceptions()
		{
			lock (m_downSyncFileExceptions)
			{
				m_downSyncFileExceptions.Clear();
			}
		}

		/// <summary>
		/// Brings disk in line with _remoteProject in a fixed order: refresh the listing, delete
		/// removed files, apply renames, refresh the directory model, then download what is newer;
		/// it returns false if any step recorded a failure. wildCardFilter and fileNameList narrow
		/// the downloads, and boInBackgroundThread enables early exit, directory-model filtering
		/// and the per-pass byte cap.
		/// </summary>
		public bool DownSyncFiles(ProgressAction pa, StatusAction sa, out int responsecode, List<string> wildCardFilter, List<string> fileNameList, SignalRConnection signalR, bool boInBackgroundThread)
		{
			responsecode = 0;
			var hasExceptions = false;

			ClearDownSyncFileExceptions();

			// Requested names are relative to the tag folder, so the tag name is put in front; for
			// example tag "T" and "a\\b.dwg" become "T\\a\\b.dwg", which FilterFileByFileList
			// compares with each remote path and name. A null list leaves the set null, which
			// means no filter.
			var fileNameHashSet = fileNameList?.Select(fileName => _tagName + "\\" + fileName).ToHashSet(StringComparer.CurrentCultureIgnoreCase);

			// A refresh can queue removals for cached files that vanished from the listing, which
			// the loop below handles in the same pass.
			UpdateRemoteProject(sa, signalR, out responsecode);

			//ensure we don't try to move/rename files before they are downloaded.
			foreach (var id in GetSnapShotOfFileRemovalQueue())
			{
				if (boInBackgroundThread && ExitworkInBackroundThread)
				{
					break;
				}
				// Deleting before renaming or downloading frees the local paths that a rename or a
				// new file with the same name may need.
				var file = FindFileInProjectById(_localCache, id);

				// A null lookup means the file already left the cache, so the id is simply
				// dequeued.
				if (file == null || DeleteLocalCachedFile(file, sa))
				{
					//File has already been removed from local cache => Already deleted. Dequeue.
					RemoveFileRemovalFromQueue(id);
				}
				else
				{
					hasExceptions = true;
				}
			}



			// Works on a clone so events that change _remoteProject during the pass cannot alter
			// the list being iterated.
			var newFileList = _remoteProject.Clone().files;

			foreach (var fileInNewList in newFileList)
			{
				if (boInBackgroundThread && ExitworkInBackroundThread)
				{
					break;
				}

				// This first pass only moves renamed files; the second pass skips the same files,
				// so a renamed file is moved on disk instead of being downloaded again under its
				// new name.
				var fullPathToFile = CldApi.GetFullPathInsideProjectLocalRootPath(fileInNewList, ProjectLocalRootPath);

				if (CldApi.IsFilePathTooLong(fullPathToFile))
				{
					hasExceptions = true;
					AddPathTooLongException(fullPathToFile);
					continue;
				}

				var localCachedFile = FindFileInProjectById(_localCache, fileInNewList.metadata.id);

				// A rename raises the revision, so renames are only looked for when the cloud
				// entry counts as newer and the cached entry has the same id.
				if (IsCloudFileNewer(fileInNewList, localCachedFile) && localCachedFile != null && fileInNewList.metadata.id == localCachedFile.metadata.id)
				{
					//file already exists wit same id but differnet rev. Check if file has been renamed
					if (fileInNewList.metadata.name != localCachedFile.metadata.name || fileInNewList.metadata.path != localCachedFile.metadata.path)
					{
						//File has been renamed, try rename
						if (!HandleFileRename(localCachedFile, fileInNewList, sa))
						{
							hasExceptions = true;
							AddDownSyncFileException(fullPathToFile);
						}
					}
				}
			}

			// The directory model is refreshed before the download pass so the folder rules used
			// below are the newest ones.
			if (DirectoryModel != null)
			{
				var fileWithMetaData = FindFileInProjectByName(_remoteProject, IncludeFolderFullPathToFileName);
				var filesInCache = FindFileInProjectByName(_localCache, IncludeFolderFullPathToFileName);

				if (fileWithMetaData != null && IsCloudFileNewer(fileWithMetaData, filesInCache))
				{

					var success = DownloadAndReloadDirModel(fileWithMetaData, sa, signalR, out responsecode);

					if (!success)
					{
						hasExceptions = true;
						AddDownSyncFileException(IncludeFolderFullPathToFileName);
					}
				}
			}

			// Each entry holds the remote file, its cached entry (null for new files) and the full
			// local path.
			var fileList = new List<Tuple<FileWithMetaData, FileWithMetaData, string>>();
			foreach (var file in newFileList)
			{
				if (boInBackgroundThread && ExitworkInBackroundThread)
				{
					break;
				}

				var fullPathToFile = CldApi.GetFullPathInsideProjectLocalRootPath(file, ProjectLocalRootPath);

				if (CldApi.IsFilePathTooLong(fullPathToFile))
				{
					hasExceptions = true;
					AddPathTooLongException(fullPathToFile);
					continue;
				}

				if (!FilterFileByWildcard(wildCardFilter, file) || !FilterFileByFileList(fileNameHashSet, file))
				{
					continue;
				}

				// Only background passes consult the folder rules; a foreground sync downloads
				// whatever passed the filters.
				if (boInBackgroundThread && DirectoryModel != null)
				{
					//do not download files in background that are potentially changed by user
					if (!DirectoryModel.ClearFileForDownload(fullPathToFile, m_isStartedInFieldMode))
					{
						continue;
					}
				}

				try
				{
					var localCachedFile = FindFileInProjectById(_localCache, file.metadata.id);
					// The by-name lookup catches a file deleted and re-added under the same path
					// with a new id; its download waits until the removal queue has deleted the
					// old copy.
					var localCachedFileSameName = FindFileInProjectByName(_localCache, fullPathToFile);

					if (IsCloudFileNewer(file, localCachedFile))
					{
						if (localCachedFile != null && file.metadata.id == localCachedFile.metadata.id)
						{
							if (file.metadata.name != localCachedFile.metadata.name || file.metadata.path != localCachedFile.metadata.path)
							{
								//delay for File Rename
								continue;
							}
						}

						if (localCachedFileSameName != null && file.metadata.name == localCachedFileSameName.metadata.name && file.metadata.path == localCachedFileSameName.metadata.path && file.metadata.id != localCachedFileSameName.metadata.id)
						{
							//delay for File is uploaded(removal) and new uploaded with id with same name
							continue;
						}

						// GetOrAdd registers the path with 0 attempts the first time it is seen; a
						// path that already failed the configured number of times is left out
						// until ClearDownloadAttempts.
						var downloadAttempts = m_downloadQueue.GetOrAdd(fullPathToFile, 0);
						if (!IsMaxDownloadAttempts(downloadAttempts))
						{
							fileList.Add(
								new Tuple<FileWithMetaData, FileWithMetaData, string>(file, localCachedFile, fullPathToFile));
						}
					}
				}
				catch (Exception e)
				{
					sa?.Invoke(StatusEventType.Download, 520, fullPathToFile);
					AddDownSyncFileException(fullPathToFile);
					hasExceptions = true;
					Telemetry.TrackException(nameof(DownSyncFiles), e, responsecode);
				}
			}

			// A background pass that was asked to stop skips the download step, but the result
			// still reflects the failures found so far.
			if (!boInBackgroundThread || !ExitworkInBackroundThread)
			{
				sa?.Invoke(StatusEventType.HandlePendingTasks, 200, "");
				if (!DownLoadAllOrSomeFilesFromList(pa, sa, signalR, fileList, boInBackgroundThread))
				{
					hasExceptions = true;
				}
			}

			//do not download files in background that are potentially changed by user
			if (boInBackgroundThread && !ExitworkInBackroundThread)
			{
				if (DirectoryModel != null)
				{
					// Paths the folder rules no longer allow in background mode are dropped from
					// the download queue; once it is empty, the download counters are zeroed so
					// the UI stops showing pending work.
					m_downloadQueue.Keys.Where(file => !DirectoryModel.ClearFileForDownload(file, m_isStartedInFieldMode)).ToList().ForEach(key => m_downloadQueue.TryRemove(key, out _));
				}


				// no longer waiting for locks, because the filtered queue is empty
				if (m_downloadQueue.Count == 0)
				{
					FileSyncStatus.FilesLeftToDownload = 0;
					FileSyncStatus.BytesLeftToDownload = 0;
					sa?.Invoke(StatusEventType.HandlePendingTasks, 200, "");
				}
			}

			return !hasExceptions;
		}

		/// <summary>
		/// True once the failure count reaches the configured maximum; for example with a setting
		/// of 3, the third failed attempt stops further retries.
		/// </summary>
		public static bool IsMaxDownloadAttempts(int numberOfAttempts)
		{
			return numberOfAttempts >= Properties.Settings.Default.maxDownloadAttempts;
		}

		/// <summary>
		/// Sets every count back to 0 while keeping the entries, so all paths become eligible again
		/// on the next pass.
		/// </summary>
		public void ClearDownloadAttempts()
		{
			foreach (var key in m_downloadQueue.Keys)
			{
				m_downloadQueue.TryUpdateIfExists(key, 0);
			}
		}

		/// <summary>
		/// Claims both old and new paths, then returns true at once if the new path already holds
		/// the same id; if a different cached file sits at the new path, the two files are swapped,
		/// otherwise the file is renamed. It returns false when either path is busy or the rename
		/// throws.
		/// </summary>
		private bool HandleFileRename(FileWithMetaData someLocalFile, FileWithMetaData someRemoteFile, StatusAction sa)
		{
			var fullPathToFileInLocalCache = CldApi.GetFullPathInsideProjectLocalRootPath(someLocalFile, ProjectLocalRootPath);
			var fullPathToNewName = CldApi.GetFullPathInsideProjectLocalRootPath(someRemoteFile, ProjectLocalRootPath);

			using (var syncGuard = SetFileAsRenamingScoped(fullPathToFileInLocalCache, fullPathToNewName))
			{
				if (syncGuard == null)
				{
					return false;
				}

				var localCachedFileWithNewName = FindFileInProjectByName(_localCache, fullPathToNewName);

				if (localCachedFileWithNewName?.metadata.id == someLocalFile.metadata.id)
				{
					return true; //file already in place
				}

				try
				{

					if (localCachedFileWithNewName != null)
					{
						SwapFilesInLocalCache(someLocalFile, localCachedFileWithNewName, sa);
					}
					else
					{
						RenameFileInLocalCache(someLocalFile, someRemoteFile, sa);
					}

					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The disk is changed before the cache, so if the disk rename throws, the cache still
		/// describes the files where they are; the cache is saved right after.
		/// </summary>
		private void RenameFileInLocalCache(FileWithMetaData localCachedFile, FileWithMetaData remoteFile, StatusAction sa)
		{
			var fullPathToLocalFile = CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFile, ProjectLocalRootPath);
			var fullPathToNewName = CldApi.GetFullPathInsideProjectLocalRootPath(remoteFile, ProjectLocalRootPath);

			RenameLocalFile(fullPathToLocalFile, fullPathToNewName);
			_localCache.RenameFile(localCachedFile, Path.GetFileName(fullPathToNewName), GetRelativePath(fullPathToNewName));

			sa?.Invoke(StatusEventType.Rename, 200, CreateRenameStatusMsg(fullPathToLocalFile, fullPathToNewName));
			SaveLocalCache(true);
		}

		/// <summary>
		/// Used when two files exchange names remotely: both disk files and both cache entries
		/// trade places, and the cache is saved.
		/// </summary>
		private void SwapFilesInLocalCache(FileWithMetaData localCachedFile, FileWithMetaData localCachedFileWithNewName, StatusAction sa)
		{
			var fullPathToLocalFile = CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFile, ProjectLocalRootPath);
			var fullPathToNewName = CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFileWithNewName, ProjectLocalRootPath);

			SwapLocalFiles(fullPathToLocalFile, fullPathToNewName);
			_localCache.SwapFileNames(localCachedFile, localCachedFileWithNewName);

			sa?.Invoke(StatusEventType.Swap, 200, CreateRenameStatusMsg(fullPathToLocalFile, fullPathToNewName));
			SaveLocalCache(true);
		}

		/// <summary>
		/// Returns at once for the same path when case is ignored; otherwise the gzip, signature
		/// and main files are swapped as one transaction, each step paired with the swap that
		/// reverses it.
		/// </summary>
		private void SwapLocalFiles(string filePath1, string filePath2)
		{
			if (string.Equals(filePath1, filePath2, StringComparison.CurrentCultureIgnoreCase))
			{
				return;
			}

			var gzFile1 = CldApi.GetPathToGZipFile(filePath1);
			var gzFile2 = CldApi.GetPathToGZipFile(filePath2);

			var sigFile1 = CldApi.GetPathToSignatureFile(filePath1);
			var sigFile2 = CldApi.GetPathToSignatureFile(filePath2);
			var transaction = new Transaction(new List<(Action, Action)>
			{
				(() => __swap(gzFile1, gzFile2), () => __swap(gzFile2, gzFile1)),
				(() => __swap(sigFile1, sigFile2), () => __swap(sigFile2, sigFile1)),
				(() => __swap(filePath1, filePath2), () => __swap(filePath2, filePath1))
			});

			try
			{
				transaction.Commit();
				ValroLor.Logger.Info($"Swapped {filePath1} <-> {filePath2}");
			}
			catch (Exception e)
			{
				ValroLor.Logger.Error($"Error swapping {filePath1} <-> {filePath2}", e);
				throw;
			}
		}

		public void UpdateConnectionStatus(out int responsecode)
		{
			_dataApi.UpdateConnectionStatus(out responsecode);
		}

		public bool ServiceAvailable()
		{
			return _dataApi.ServiceAvailable();
		}

		/// <summary>
		/// Names are resolved against _remoteProject and unknown names are skipped; with no
		/// matches, no server call is made and responsecode stays 0.
		/// </summary>
		public void UntagProjectFiles(List<string> filesToUntag, out int responsecode)
		{
			//convert list of filenames into list of File Ids
			var fileIds = new List<string>(filesToUntag.Count);

			foreach (var file in filesToUntag)
			{
				FileWithMetaData foundFile = FindFileInProjectByName(_remoteProject, file);
				if (foundFile != null)
				{
					fileIds.Add(foundFile.metadata.id);
				}
			}

			responsecode = 0;
			if (fileIds.Count > 0)
			{
				_dataApi.UnTagProjectFiles(_dataApi.TagId, fileIds, out responsecode);
			}
		}
		/// <summary>
		/// Names are resolved against _localCache, unlike UntagProjectFiles; when none match, no
		/// call is made and responsecode is set to 400.
		/// </summary>
		public void TagFiles(List<string> filesToTag, string tagId, out int responsecode)
		{
			//convert list of filenames into list of File Ids
			var fileIds = new List<string>();

			foreach (var file in filesToTag)
			{
				FileWithMetaData foundFile = FindFileInProjectByName(_localCache, file);
				if (foundFile != null)
				{
					fileIds.Add(foundFile.metadata.id);
				}
			}

			if (fileIds.Count() > 0)
			{
				_dataApi.TagProjectFiles(tagId, fileIds, out responsecode);
			}
			else
			{
				responsecode = 400;
			}

		}
		/// <summary>
		/// Every name has to be in the local cache; the first missing one fails the whole call with
		/// 404 before anything is sent to the server.
		/// </summary>
		public ModelsUpdate NotifyOnlineViewer2dModelUpdate(List<string> files, int epsgId, string description, string logicalId, out int responsecode)
		{
			var fileIds = new List<string>();

			foreach (var file in files)
			{
				FileWithMetaData foundFile = FindFileInProjectByName(_localCache, file);
				if (foundFile == null)
				{
					responsecode = 404;
					throw new Exception("File not found");
				}

				fileIds.Add(foundFile.metadata.id);
			}

			return _dataApi.NotifyOnlineViewer2dModelUpdate(fileIds, epsgId, description, logicalId, out responsecode);
		}

		public ModelUpdateStatus GetWorkflowStatus(string workflowId, out int responsecode)
		{
			return _dataApi.GetWorkflowStatus(workflowId, out responsecode);
		}

		/// <summary>
		/// Same lookup rule as the 2D variant: one missing name throws with 404 before the server
		/// is called.
		/// </summary>
		public void NotifyOnlineViewer3dModelUpdate(List<string> files, int epsgId, string description, string logicalId, double offsetX, double offsetY, out int responsecode)
		{
			var fileIds = new List<string>();

			foreach (var file in files)
			{
				FileWithMetaData foundFile = FindFileInProjectByName(_localCache, file);
				if (foundFile == null)
				{
					responsecode = 404;
					throw new Exception("File not found");
				}

				fileIds.Add(foundFile.metadata.id);
			}

			_dataApi.NotifyOnlineViewer3dModelUpdate(fileIds, epsgId, description, logicalId, offsetX, offsetY, out responsecode);
		}

		/// <summary>
		/// Finished tasks are removed and waited on, which rethrows any exception they ended with
		/// so it can be logged; the count returned is of tasks still running, and UploadFiles waits
		/// until it is 0.
		/// </summary>
		private int RemoveFinishedUnlockTasks()
		{
			lock (m_UnlockFileTasksRunning)
			{
				var completedTasks = m_UnlockFileTasksRunning.Where(task => task.IsCanceled || task.IsCompleted || task.IsFaulted).ToList();
				foreach (var task in completedTasks)
				{
					try
					{
						m_UnlockFileTasksRunning.Remove(task);
						task.Wait();
					}
					catch (Exception e)
					{
						ValroLor.Logger.Warn("UnlockFiles exception: ", e);
						Telemetry.TrackException(nameof(UnlockFiles), e);
					}
				}
				return m_UnlockFileTasksRunning.Count;
			}
		}

		/// <summary>
		/// Totals the queued bytes first for the progress display, then uploads each queued path;
		/// every path is removed from the queue and its claim released in the finally block, so a
		/// failed upload is not retried unless the watcher queues the file again.
		/// </summary>
		private void UploadFiles(StatusAction sa, SignalRConnection signalR)
		{
			if (RemoveFinishedUnlockTasks() > 0)
			{
				//have to finish synching removal of tag and unlocking of files before uploading changes
				return;
			}

			//added for upload queue file bytes download progress bar
			long contentsize = 0;
			int countFilesLeftToUpload = 0;

			// Sizes are read from disk now, so a file that was deleted counts as 0 bytes.
			foreach ((string file, _) in m_unversionedUploadQueue)
			{
				countFilesLeftToUpload++;
				contentsize += getContentSize(file);
			}

			FileSyncStatus.BytesLeftToUpload = contentsize;
			FileSyncStatus.FilesLeftToUpload = countFilesLeftToUpload;
			sa?.Invoke(StatusEventType.HandlePendingTasks, 200, "");

			foreach ((string file, _) in m_unversionedUploadQueue)
			{
				int responsecode = 0;
				try
				{
					UploadFileUnversioned(file, sa, signalR, out responsecode);
				}
				catch
				{
					//Exceptions are in any case handled in UploadFileUnversioned
				}
				finally
				{
					RemoveFileFromUnversionedUploadQueue(file);

					FileSyncStatus.BytesLeftToUpload -= getContentSize(file);
					FileSyncStatus.FilesLeftToUpload -= 1;

					sa?.Invoke(StatusEventType.Upload, responsecode, file);
				}
			}
		}

		/// <summary>
		/// With boOnlyIfChanges set, nothing is written unless the cache reports unsaved changes;
		/// write failures are only sent to telemetry, so callers never see them.
		/// </summary>
		public void SaveLocalCache(bool boOnlyIfChanges)
		{
			if (boOnlyIfChanges && !_localCache.UnsavedChanges)
			{
				return;
			}

			try
			{
				_localCache.SaveToStream(_localCacheStream);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(SaveLocalCache), e);
			}
		}

		/// <summary>
		/// Clearing the timestamp and fetching under one lock makes the refetch happen even inside
		/// the cooldown and with SignalR connected.
		/// </summary>
		public void ForceUpdateRemoteProject(StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			lock (_remoteProject)
			{
				InvalidateRemoteProject();
				UpdateRemoteProject(sa, signalR, out responsecode);
			}
		}

		public void InvalidateRemoteProject()
		{
			lock (_remoteProject)
			{
				_lastRemoteProjectTimestamp = default;
			}
		}

		/// <summary>
		/// Fetches the tagged listing only when SignalR is missing or not connected, or when the
		/// cooldown has passed; then it replaces _remoteProject and reconciles the cache: cached
		/// files absent remotely are queued for removal, and newer lock and import data is copied
		/// into the cache.
		/// </summary>
		public void UpdateRemoteProject(StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			lock (_remoteProject)
			{
				var currentTime = DateTime.UtcNow;
				// For example, with a 5-minute cooldown and a connected hub last fetched 2 minutes
				// ago, nothing is fetched and responsecode stays 304; with no connection, every
				// call fetches.
				var downloadRemoteProject = signalR is not { ConnectionState: HubConnectionState.Connected } || (currentTime - _lastRemoteProjectTimestamp) > Properties.Settings.Default.updateRemoteProjectCooldown;
				Project updatedProject = null;
				string updatedETag = null;

				responsecode = 304;

				if (downloadRemoteProject)
				{
					updatedProject = _dataApi.GetProjectFilesPartitionTagged(ProjectId, TagId, EtagForProjectFiles, out responsecode, out updatedETag); // All files in tagged partition
					// The timestamp is set even if the fetch returns no project, so a failed or
					// unchanged fetch still waits out the cooldown while connected.
					_lastRemoteProjectTimestamp = currentTime;
				}

				if (updatedProject != null)
				{
					EtagForProjectFiles = updatedETag;
					_remoteProject.SetProject(updatedProject);
					// If file is not in remote anymore, or has a different Id, added to RemovalQueue.
					// Lock the local cache to avoid changes in the local cache while wecheck it against the remote project.
					lock (_localCache)
					{
						var cachedFiles = _localCache.GetCache().files;

						foreach (var file in cachedFiles)
						{
							var currentRemoteVersion = FindFileInProjectById(_remoteProject, file.metadata.id);

							if (currentRemoteVersion == null)
							{
								// Only files created before this refresh are queued for removal,
								// so a cached entry with a later creation time is left alone.
								if (currentTime > file.creationTimestamp)
								{
									AddFileRemovalToQueue(file.metadata.id);
								}
							}
							else
							{
								// Lock and import data only move forward: remote values are copied
								// only when their timestamps are later than the cached ones.
								if (currentRemoteVersion.lockTimestamp > file.lockTimestamp)
								{
									UpdateLocalCachedLockTimestamp(file.metadata.id, currentRemoteVersion.lockedBy, currentRemoteVersion.lockedByDisplayName, currentRemoteVersion.lockedByPrincipalName, currentRemoteVersion.lockTimestamp, sa);
								}

								if (currentRemoteVersion.importedAtLastChangedTimestamp > file.importedAtLastChangedTimestamp)
								{
									_localCache.UpdateImportedByInfo(file.metadata.id, currentRemoteVersion.importedToFileId, currentRemoteVersion.importedToFileName, currentRemoteVersion.importedBy, currentRemoteVersion.importedByDisplayName, currentRemoteVersion.importedByDisplayName, currentRemoteVersion.importedAtTimestamp, currentRemoteVersion.importedAtLastChangedTimestamp);
								}
							}
						}
					}
				}
			}
		}

		public TerCldMemStorage GetRemoteProject()
		{
			return _remoteProject;
		}

		public TerCldMemStorage GetLocalCache()
		{
			return _localCache;
		}

		public Project CloneCache()
		{
			return _localCache.Clone();
		}

		private bool FilterFileByWildcard(List<string> wildCardsFilter, FileWithMetaData filterThisFile)
		{
			//filter files by wildcard filter, if empty in select from GUI then no filter
			return FileFilterHelper.FileNameWildCardMatch(filterThisFile.metadata.name, wildCardsFilter);
		}

		/// <summary>
		/// A null set means no file list was given, so every file passes; otherwise path and name
		/// are joined with backslashes, for example path "T/a" and name "b.dwg" become
		/// "T\\a\\b.dwg".
		/// </summary>
		private bool FilterFileByFileList(HashSet<string> relativePathsToFiles, FileWithMetaData filterThisFile)
		{
			//filter files by By comparing file names, used with double click sync of single files
			return relativePathsToFiles?.Contains(Path.Combine(filterThisFile.metadata.path, filterThisFile.metadata.name).Replace("/", "\\")) ?? true;
		}

		/// <summary>
		/// Applies only lock changes newer than the cached timestamp, so late or duplicated events
		/// cannot undo a newer lock state; an empty lockedBy is reported as Unlocked.
		/// </summary>
		public void UpdateLocalCachedLockTimestamp(string fileId, string lockedBy, string lockedByDisplayName, string lockedByPrincipalName, DateTime lockTimestamp, StatusAction sa)
		{
			lock (_localCache)
			{
				var cachedFile = FindFileInProjectById(_localCache, fileId);
				if (cachedFile != null && lockTimestamp > cachedFile.lockTimestamp)
				{
					_localCache.SetLockedByUser(fileId, lockedBy, lockedByDisplayName, lockedByPrincipalName, lockTimestamp);
					string fullPathInsideProjectLocalRootPath = CldApi.GetFullPathInsideProjectLocalRootPath(cachedFile, ProjectLocalRootPath);

					if (string.IsNullOrEmpty(lockedBy))
					{
						sa?.Invoke(StatusEventType.Unlocked, 200, fullPathInsideProjectLocalRootPath);
					}
					else
					{
						sa?.Invoke(StatusEventType.Locked, 200, fullPathInsideProjectLocalRootPath);
					}
				}
			}
		}

		/// <summary>
		/// The remote store takes the change as is, while the cache applies it only if it is newer.
		/// </summary>
		public void HandleFileLockChange(string fileId, string lockedBy, string lockedByDisplayName, string lockedByPrincipalName, DateTime lockTimestamp, StatusAction sa)
		{
			_remoteProject.SetLockedByUser(fileId, lockedBy, lockedByDisplayName, lockedByPrincipalName, lockTimestamp);

			UpdateLocalCachedLockTimestamp(fileId, lockedBy, lockedByDisplayName, lockedByPrincipalName, lockTimestamp, sa);
		}

		public void HandleImportMarkUpdate(string fileId, string importedToFileId, string importedToFileName, string importedBy, string importedByDisplayName, string importedByPrincipalName, DateTime importedAtTimeStamp, DateTime importedAtLastChangedTimestamp)
		{
			_remoteProject.UpdateImportedByInfo(fileId, importedToFileId, importedToFileName, importedBy, importedByDisplayName, importedByPrincipalName, importedAtTimeStamp, importedAtLastChangedTimestamp);
			_localCache.UpdateImportedByInfo(fileId, importedToFileId, importedToFileName, importedBy, importedByDisplayName, importedByPrincipalName, importedAtTimeStamp, importedAtLastChangedTimestamp);
		}

		/// <summary>
		/// An event older than the last import change is ignored; if the file is unknown or points
		/// to a different import target, the listing is invalidated so the next refresh brings the
		/// right state, and otherwise both stores take the new name and time.
		/// </summary>
		public void HandleImportFileRename(string fileId, string renamedFileId, string newName, DateTime renamedAtTimestamp)
		{
			lock (_remoteProject)
			{
				var currentRemoteVersion = FindFileInProjectById(_remoteProject, fileId);

				if (currentRemoteVersion != null && currentRemoteVersion.importedAtLastChangedTimestamp > renamedAtTimestamp)
				{
					return;
				}

				if (currentRemoteVersion?.importedToFileId != renamedFileId)
				{
					//If the file our project is already tagen as imported into is also renamed outside of our project, tag update is not ready yet, so we force project update. It should be safe, since we won't be able to update any old name here if this happens
					InvalidateRemoteProject();
					return;
				}

				_remoteProject.UpdateImportedByInfo(fileId, renamedFileId, newName, currentRemoteVersion.importedBy, currentRemoteVersion.importedByDisplayName, currentRemoteVersion.importedByPrincipalName, currentRemoteVersion.importedAtTimestamp, renamedAtTimestamp);
				_localCache.UpdateImportedByInfo(fileId, renamedFileId, newName, currentRemoteVersion.importedBy, currentRemoteVersion.importedByDisplayName, currentRemoteVersion.importedByPrincipalName, currentRemoteVersion.importedAtTimestamp, renamedAtTimestamp);
			}

		}

		public void OnFilesAddedToTag(FilesAddedToTagEvent e, StatusAction sa, SignalRConnection signalR)
		{
			foreach (var file in e.Files)
			{
				HandleFileAdded(file, sa, signalR);
			}
		}

		public void OnFilesUnlocked(FilesUnlockedEvent e, StatusAction sa)
		{
			foreach (var file in e.Files)
			{
				HandleFileLockChange(file.Id, null, null, null, file.UnlockTimestamp, sa);
			}
		}

		public void OnFilesLocked(FilesLockedEvent e, StatusAction sa)
		{
			foreach (var file in e.Files)
			{
				HandleFileLockChange(file.Id, file.LockedBy, file.LockedByDisplayName, file.LockedByPrincipalName, file.LockTimestamp, sa);
			}
		}

		public void OnFilesContentUpdated(FilesContentUpdatedEvent e, StatusAction sa, SignalRConnection signalR)
		{
			foreach (var file in e.Files)
			{
				HandleFileUpdate(file, sa, signalR);
			}
		}

		public void OnFilesRenamed(FilesRenamedEvent e, StatusAction sa, SignalRConnection signalR)
		{
			foreach (var file in e.Files)
			{
				HandleFileRename(file, sa, signalR);
			}
		}

		public void OnFilesRemovedFromTag(FilesRemovedFromTagEvent e, StatusAction sa)
		{
			foreach (var fileid in e.FilesIds)
			{
				HandleFileRemoval(fileid, sa);
			}
		}

		/// <summary>
		/// The single import timestamp serves as both the import time and the last-changed time.
		/// </summary>
		public void OnFileMarkedAsImported(FileMarkedAsImportedEvent e)
		{
			HandleImportMarkUpdate(e.FileId, e.ImportedToFileId, e.ImportedToFileName, e.ImportedBy,
				e.ImportedByDisplayName, e.ImportedByPrincipalName, e.ImportedAtTimestamp.UtcDateTime, e.ImportedAtTimestamp.UtcDateTime);
		}

		public void OnImportedFilesRenamed(ImportedFilesRenamedEvent e)
		{
			foreach (var file in e.FileChanges)
			{
				foreach (string asBuiltId in file.AsBuiltFileIds)
				{
					HandleImportFileRename(asBuiltId, file.RenamedFileId, file.NewName, e.RenamedAtTimestamp.UtcDateTime);
				}
			}
		}

		/// <summary>
		/// Clears the import fields but records the deletion time as last-changed, so the
		/// later-timestamp comparison in UpdateRemoteProject will not bring back an older import
		/// mark.
		/// </summary>
		public void OnImportedFileDeleted(ImportedFileDeletedEvent e)
		{
			foreach (var fileId in e.AsBuiltFileIds)
			{
				HandleImportMarkUpdate(fileId, null, null, null, null, null, default, e.DeletedAtTimestamp.UtcDateTime);
			}
		}

		/// <summary>
		/// Claims the path, deletes the file and each companion file that exists (temp, signature,
		/// gzip, patch, temp signature), then drops the cache entry; a path too long to handle
		/// counts as deleted and only the entry is dropped, while any other error returns false and
		/// keeps the entry for a retry.
		/// </summary>
		private bool DeleteLocalCachedFile(FileWithMetaData localCachedFile, StatusAction sa)
		{
			try
			{
				var fullPathToFile = CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFile, ProjectLocalRootPath);
				using (var syncGuard = SetFileAsSyncingScoped(fullPathToFile, SyncStatus.Deleting))
				{
					if (syncGuard == null)
						return false;
					var fullPathToTempFile = CldApi.GetPathToTempFile(fullPathToFile);
					var fullPathToSignature = CldApi.GetPathToSignatureFile(fullPathToFile);
					var fullPathToGZipFile = CldApi.GetPathToGZipFile(fullPathToFile);

					var fullPathToPatchFile = CldApi.GetPathToPatchFile(fullPathToFile);
					var fullPathToTempSignature = CldApi.GetPathToTempSignatureFile(fullPathToFile);

					if (File.Exists(fullPathToFile))
					{
						File.Delete(fullPathToFile);
					}

					if (File.Exists(fullPathToSignature))
					{
						File.Delete(fullPathToSignature);
					}

					if (File.Exists(fullPathToGZipFile))
					{
						File.Delete(fullPathToGZipFile);
					}

					if (File.Exists(fullPathToTempFile))
					{
						File.Delete(fullPathToTempFile);
					}

					if (File.Exists(fullPathToPatchFile))
					{
						File.Delete(fullPathToPatchFile);
					}

					if (File.Exists(fullPathToTempSignature))
					{
						File.Delete(fullPathToTempSignature);
					}

					_localCache.RemoveFromCache(localCachedFile.metadata.id);

					sa?.Invoke(StatusEventType.Deleted, 200, fullPathToFile);

					ValroLor.Logger.Info($"Deleted {fullPathToFile}");
					return true;
				}
			}
			catch (PathTooLongException e)
			{
				// If the file already is in the cached project, let's just remove it, otherwise dequeue the removal.
				_localCache.RemoveFromCache(localCachedFile.metadata.id);
				ValroLor.Logger.Info($"Deleted {Path.Combine(localCachedFile.metadata.path, localCachedFile.metadata.name)}", e);
				return true;
			}
			catch (Exception e)
			{
				var fullPathToFile = CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFile, ProjectLocalRootPath);
				ValroLor.Logger.Error($"Error deleting {fullPathToFile}", e);
				return false;
			}
		}

		/// <summary>
		/// Decides whether the cloud copy should replace the cached one. For example, cached rev 4
		/// on disk against remote rev 5 gives true; cached rev 4 missing from disk with remote rev
		/// 4 gives true, a re-download, unless the remote size is 0; a cached timestamp later than
		/// the remote one gives false whatever the revisions.
		/// </summary>
		private bool IsCloudFileNewer(FileWithMetaData remoteFile, FileWithMetaData localCachedFile)
		{
			if (localCachedFile == null)
			{
				return true;
			}

			// Below here the file is in the cache

			if (localCachedFile.lastModifiedTimestamp > remoteFile.lastModifiedTimestamp)
			{
				// From the server. Never download.
				return false;
			}


			// A higher local revision is only reported to telemetry; it does not change the
			// result, which the checks below decide.
			if (localCachedFile.metadata.rev > remoteFile.metadata.rev)
			{
				// This file is probably locked by this user. This would happen when unlocking directly after syncing.
				try
				{
					Telemetry.TrackEvent("IsCloudFileNewer: Local file has higher revision number than remote file", new Dictionary<string, string>()
					{
						{ "localCachedFile", Newtonsoft.Json.JsonConvert.SerializeObject(localCachedFile, Newtonsoft.Json.Formatting.Indented) },
						{ "remoteFile", Newtonsoft.Json.JsonConvert.SerializeObject(remoteFile, Newtonsoft.Json.Formatting.Indented) },
					});
				}
				catch
				{
					Telemetry.TrackEvent("IsCloudFileNewer: Local file has higher revision number than remote file");
				}
			}

			if (!File.Exists(CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFile, ProjectLocalRootPath)))
			{
				// Special case: File is in the cache, but not on disk. The local cache might be edited manually.
				if ((remoteFile.metadata.contentSize == 0) && (remoteFile.metadata.rev == localCachedFile.metadata.rev))
				{
					// The file has not been uploaded yet. Avoid downlding empty files before upload/file creation finishes.
					return false;
				}

				return remoteFile.metadata.rev >= localCachedFile.metadata.rev;
			}

			return remoteFile.metadata.rev > localCachedFile.metadata.rev;
		}

		#region transaction ready operations
		/// <summary>
		/// Refuses to copy a path onto itself; the target is deleted or its folder created first,
		/// and if the source is missing nothing is copied, so the target ends up absent.
		/// </summary>
		private void __copy(string fileFrom, string fileTo)
		{
			if (fileFrom.Equivalent(fileTo))
			{
				throw new IOException("Destination and source file are the same");
			}

			if (File.Exists(fileTo))
			{
				File.Delete(fileTo);
			}
			else
			{
				// Create any directories as needed.
				var directoryName = Path.GetDirectoryName(fileTo);
				if (!Directory.Exists(directoryName))
					Directory.CreateDirectory(directoryName);
			}

			if (File.Exists(fileFrom))
			{
				File.Copy(fileFrom, fileTo);
			}
		}

		/// <summary>
		/// Does nothing if the source is missing; an existing different target is replaced in
		/// place, otherwise the folder is created and the file moved.
		/// </summary>
		private void __rename(string fileFrom, string fileTo)
		{
			if (File.Exists(fileFrom))
			{
				if (!fileFrom.Equivalent(fileTo))
				{
					if (File.Exists(fileTo))
					{
						// No need to create intermediate directories here, target will always be overwritten anyway.
						File.Replace(fileFrom, fileTo, null);
						return;
					}
				}

				// Create any directories.
				var directoryName = Path.GetDirectoryName(fileTo);
				if (!Directory.Exists(directoryName))
					Directory.CreateDirectory(directoryName);

				// No target file, simple move without Replace.
				File.Move(fileFrom, fileTo);
			}
		}

		/// <summary>
		/// Swaps through a temp path of the first file: for files A and B, A goes to the temp path,
		/// B goes to A, then the temp file goes to B.
		/// </summary>
		private void __swap(string filePath1, string filePath2)
		{
			string tempFileName = CldApi.GetPathToTempFile(filePath1);

			var transaction = new Transaction(new List<(Action, Action)>
			{
				(() => __rename(filePath1, tempFileName), () => __rename(tempFileName, filePath1)),
				(() => __rename(filePath2, filePath1), () => __rename(filePath1, filePath2)),
				(() => __rename(tempFileName, filePath2), () => __rename(filePath2, tempFileName))
			});

			transaction.Commit();
		}

		private void RenameLocalFile(string fileToRename, string fileRenamed)
		{
			// The plain comparison is case-sensitive, so a change of case alone still goes through
			// the rename steps.
			if (fileToRename == fileRenamed)
			{
				return;
			}

			var gzFileFrom = CldApi.GetPathToGZipFile(fileToRename);
			var gzFileTo = CldApi.GetPathToGZipFile(fileRenamed);

			var sigFileFrom = CldApi.GetPathToSignatureFile(fileToRename);
			var sigFileTo = CldApi.GetPathToSignatureFile(fileRenamed);
			var transaction = new Transaction(new List<(Action, Action)>
			{
				(() => __rename(gzFileFrom, gzFileTo), () => __rename(gzFileTo, gzFileFrom)),
				(() => __rename(sigFileFrom, sigFileTo), () => __rename(sigFileTo, sigFileFrom)),
				(() => __rename(fileToRename, fileRenamed), () => __rename(fileRenamed, fileToRename))
			});

			try
			{
				transaction.Commit();
				ValroLor.Logger.Info($"Renamed {fileToRename} -> {fileRenamed}");
			}
			catch (Exception e)
			{
				ValroLor.Logger.Error($"Error renaming {fileToRename} -> {fileRenamed}", e);
				throw;
			}
		}
		#endregion
		/// <summary>
		/// Downloads into a temp path and renames it over the target only at the end, so a failed
		/// download leaves the current file untouched; a patch is tried first when the conditions
		/// hold, with a full download as fallback, and the cache is updated from whichever call
		/// returns metadata.
		/// </summary>
		public void DownloadFile(string fullPathToFile, FileWithMetaData someRemoteFile, FileWithMetaData someLocalFile, SignalRConnection signalR, out int responsecode)
		{
			FileWithMetaData fileMetadata = null;
			responsecode = 100;

			string directoryToFile = Path.GetDirectoryName(fullPathToFile);

			if (!Directory.Exists(directoryToFile))
				Directory.CreateDirectory(directoryToFile);

			var pathToTempFile = CldApi.GetPathToTempFile(fullPathToFile);

			try
			{
				// The temp file starts as a copy of the current file, so the stream opened on it
				// begins with the existing content.
				__copy(fullPathToFile, pathToTempFile);

				// A remote file of size 0 gets a null stream, so no temp file is created or
				// opened.
				using (FileStream localFileStream = someRemoteFile.metadata.contentSize == 0 ? null : new FileStream(pathToTempFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
				{
					var fileToDownloadAsPatch = new FileInfo(someRemoteFile.metadata.isCompressed ? CldApi.GetPathToGZipFile(fullPathToFile) : fullPathToFile);
					// A patch needs a cached entry, a remote size over 2 MiB, the same compression
					// on both sides, and an existing local base file over 1024 bytes; for example
					// a 5 MiB uncompressed file with a 3 MiB local copy is patched, while a new
					// file is fetched whole.
					if (someLocalFile != null &&
					    someRemoteFile.metadata.contentSize > _patchFileThreshold &&
					    (someRemoteFile.metadata.isCompressed == someLocalFile.metadata.isCompressed) &&
					    fileToDownloadAsPatch.Exists &&
					    fileToDownloadAsPatch.Length > _tooSmallToPatchThreshold)
					{
						//download patch
						fileMetadata = _dataApi.DownloadPatch(localFileStream, someRemoteFile, signalR, ProjectLocalRootPath, out responsecode);

						if (fileMetadata != null)
						{
							_localCache.UpdateCache(fileMetadata);
						}
					}

					if (fileMetadata == null)
					{
						//download file
						fileMetadata = _dataApi.DownloadFile(localFileStream, someRemoteFile, ProjectLocalRootPath, out responsecode);
						if (fileMetadata != null)
						{
							_localCache.UpdateCache(fileMetadata);
						}
					}

					//if locally null but exists delete gz
					if (someLocalFile != null && !someRemoteFile.metadata.isCompressed && someLocalFile.metadata.isCompressed)
					{
						__delete(CldApi.GetPathToGZipFile(fullPathToFile));
					}
				}

				__rename(pathToTempFile, fullPathToFile);
			}
			catch (ICSharpCode.SharpZipLib.SharpZipBaseException)
			{
				_localCache.UpdateCache(someRemoteFile);
				throw;
			}
			catch
			{
				// A zero-length target left after a failure is deleted so an empty file does not
				// stay on disk.
				var file = new FileInfo(fullPathToFile);
				if (file.Exists && file.Length == 0)
				{
					file.Delete();
				}

				throw;
			}
			finally
			{
				if (File.Exists(pathToTempFile))
				{
					//cleanup
					File.Delete(pathToTempFile);
				}

				// Whenever both the file and its signature exist, the signature's write time is
				// moved to now, even after a failure.
				var pathToSignatureFile = CldApi.GetPathToSignatureFile(fullPathToFile);
				if (File.Exists(fullPathToFile) && File.Exists(pathToSignatureFile))
				{
					File.SetLastWriteTime(pathToSignatureFile, DateTime.UtcNow);
				}
			}
		}

		/// <summary>
		/// Downloads the directory model file when the cloud copy is newer, throwing if its path is
		/// already claimed, then builds the model object and loads it from disk.
		/// </summary>
		public void InitializeDirectoryModel(StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 200;

			string pathToDirModelFile = IncludeFolderFullPathToFileName;

			var localFile = FindFileInProjectByName(_localCache, pathToDirModelFile);
			var remoteFile = FindFileInProjectByName(_remoteProject, pathToDirModelFile);

			//if file is newer, download it
			if (remoteFile != null && IsCloudFileNewer(remoteFile, localFile))
			{
				using (var syncGuard = SetFileAsSyncingScoped(pathToDirModelFile, SyncStatus.Downloading) ??
				              throw new SynchronizationException(pathToDirModelFile, SyncStatus.Downloading))
				{
					DownloadFile(pathToDirModelFile, remoteFile, localFile, signalR, out responsecode);
					sa?.Invoke(StatusEventType.Download, 200, pathToDirModelFile);
				}
			}

			DirectoryModel = new DirectoryModel(ProjectPartitionRootPath, IncludeFolderFullPathToFileName, DirectoryIgnoreFilter, CurrentLoggedInUserId);
			// This just sets the loaded _directoryModel to default if it was not loaded above. It doesn't fix lockedBy.
			ReloadDirectoryModel(sa, signalR);
		}

		/// <summary>
		/// Throws when no model exists; if the file cannot be loaded, the default model is applied
		/// and, when the file was not yet in the project, uploaded.
		/// </summary>
		public DirectoryModel ReloadDirectoryModel(StatusAction sa, SignalRConnection signalR)
		{
			if (DirectoryModel == null)
			{
				throw new Exception("No directory model to reload");
			}

			if (!DirectoryModel.LoadFromFile())
			{
				SetDefaultDirectoryModel(sa, signalR);
			}

			//text file was changed, did not need download but needed a reload of directory model
			sa?.Invoke(StatusEventType.DirModelReloaded, 200, IncludeFolderFullPathToFileName);

			return DirectoryModel;
		}

		/// <summary>
		/// Splits the full path into the file name and the relative path, which the store uses as
		/// its lookup key.
		/// </summary>
		public FileWithMetaData FindFileInProjectByName(TerCldMemStorage project, string fullPath)
		{
			return project.NamePathLookup(Path.GetFileName(fullPath), GetRelativePath(fullPath));
		}

		public FileWithMetaData FindFileInProjectById(TerCldMemStorage project, string id)
		{
			return project.IdLookup(id);
		}

		/// <summary>
		/// Linear scan for plain Project objects, normalizing '/' in stored paths to '\\' and
		/// ignoring case.
		/// </summary>
		public FileWithMetaData FindFileInProjectByName(Project project, string fullPath)
		{
			string fileNameToFind = Path.GetFileName(fullPath);
			string filePathToFind = GetRelativePath(fullPath);

			return project.files.FirstOrDefault(someFile => string.Equals(fileNameToFind, someFile.metadata.name, StringComparison.CurrentCultureIgnoreCase) && string.Equals(filePathToFind, someFile.metadata.path.Replace("/", "\\"), StringComparison.CurrentCultureIgnoreCase));
		}

		public FileWithMetaData FindFileInProjectById(Project project, string id)
		{
			return project.files.FirstOrDefault(someFile => someFile.metadata.id == id);
		}

		/// <summary>
		/// Rejects any relative path containing "..", then compares only the first segment with the
		/// tag name; for example "T\\sub" gives "T", which matches tag "T".
		/// </summary>
		private bool isFileInsideProjectDirectory(string fullPath)
		{
			string projectFolderName = _tagName;

			string relPath = GetRelativePath(fullPath);
			if (relPath.Contains(".."))
			{
				return false;
			}

			if (relPath.Contains("\\"))
			{
				relPath = relPath.Substring(0, relPath.IndexOf("\\"));
			}

			return string.Equals(relPath, projectFolderName, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Downloads the list in batches of the configured thread count, running each batch in
		/// parallel; a background run also stops once the bytes downloaded in this call pass the
		/// configured cap, leaving the rest for later passes.
		/// </summary>
		private bool DownLoadAllOrSomeFilesFromList(ProgressAction pa, StatusAction sa, SignalRConnection signalR,
			List<Tuple<FileWithMetaData, FileWithMetaData, string>> fileListToDownload,
			bool boInBackgroundThread)
		{
			var success = true;

			//include_backgroundthread in bytes
			FileSyncStatus.FilesLeftToDownload = fileListToDownload.Count();
			FileSyncStatus.BytesLeftToDownload = fileListToDownload.Sum(filesTuple => filesTuple.Item1.metadata.contentSize);
			var desiredSemaphoreValue = boInBackgroundThread
				? Properties.Settings.Default.downSyncThreadsBackground
				: Properties.Settings.Default.downSyncThreadsForeground;

			var maxDownloadMegaBytesPerBackgroundIteration = (long)(Properties.Settings.Default.autosyncMaxDownloadMegaBytesPerBackgroundIteration * Math.Pow(1024, 2));
			var bytesDownloadedThisIteration = 0L;

			var currBatch = new List<Tuple<FileWithMetaData, FileWithMetaData, string>>();
			long contentSize = 0;

			pa?.Invoke(ProgressEventType.Download, 0, "");

			//create a throw away thread to ensure progress bar is deleted
			using (new ScopeGuard(() => { pa?.Invoke(ProgressEventType.DeleteProgressBar, 0, ""); }))
			{
				//download all new files
				for (int i = 0; i < fileListToDownload.Count(); i++)
				{
					if (boInBackgroundThread && ExitworkInBackroundThread)
					{
						return success;
					}

					currBatch.Add(fileListToDownload[i]);
					long currentContentSize = fileListToDownload[i].Item1.metadata.contentSize;
					contentSize += currentContentSize;

					// For example, with a 50 MB cap and two 30 MB files, the second file brings
					// the batch to 60 MB, so both are downloaded together and the call then
					// returns; the cap can be exceeded by one batch.
					var downloadBatchNow = boInBackgroundThread &&
					                       (bytesDownloadedThisIteration + contentSize >
					                        maxDownloadMegaBytesPerBackgroundIteration);

					//stop when desiredSemapore is reached or last item in the list
					if (currBatch.Count() == desiredSemaphoreValue ||
					    downloadBatchNow ||
					    i + 1 == fileListToDownload.Count())
					{
						if (!DownloadFilesAsync(sa, signalR, currBatch))
						{
							success = false;
						}

						pa?.Invoke(ProgressEventType.Download, (double)(i + 1) / (double)fileListToDownload.Count, "");
						// Sizes are summed from the requested batch, so counters drop by the full
						// batch even when some downloads failed.
						currentContentSize = currBatch.Sum(file => file.Item1.metadata.contentSize);

						bytesDownloadedThisIteration += currentContentSize;
						FileSyncStatus.FilesLeftToDownload -= currBatch.Count();
						FileSyncStatus.BytesLeftToDownload -= currentContentSize;
						currBatch.Clear();
						contentSize = 0;

						downloadBatchNow = boInBackgroundThread &&
						                   (bytesDownloadedThisIteration >
						                    maxDownloadMegaBytesPerBackgroundIteration);
						if (downloadBatchNow)
						{
							return success;
						}
					}
				}
			}

			return success;
		}

		/// <summary>
		/// Returns 0 for a missing file.
		/// </summary>
		public static long getContentSize(string file)
		{
			long contentsize = 0;

			var fileInfo = new FileInfo(file);
			if (fileInfo != null && fileInfo.Exists)
			{
				contentsize = fileInfo.Length;
			}

			return contentsize;
		}

		/// <summary>
		/// Returns false for missing or empty files and when the file matches the cached size and
		/// MD5. For a compressed entry without local hashes, the file is gzip-compressed next to
		/// itself and the .gz file compared instead, which leaves that .gz file on disk.
		/// </summary>
		private bool CheckIfUploadNecessary(string filePath, FileWithMetaData localCachedFile)
		{
			var fileInfo = new FileInfo(filePath);
			if (!fileInfo.Exists || fileInfo.Length == 0)
			{
				return false;
			}

			if (localCachedFile != null)
			{
				if (!localCachedFile.metadata.isCompressed)
				{
					if ((localCachedFile.metadata.contentSize == fileInfo.Length) &&
					    (localCachedFile.metadata.md5 == CldApi.ComputeMd5HashOfFile(filePath)))
					{
						return false;
					}
				}
				else if (localCachedFile.metadata.md5Local != null)
				{
					if (localCachedFile.metadata.contentSizeLocal == fileInfo.Length && localCachedFile.metadata.md5Local == CldApi.ComputeMd5HashOfFile(filePath))
					{
						return false;
					}
				}
				else
				{
					// When we add new alternative compression algorithms, 
					// we can no longer rely on the fact that only GZip compressed files will be isCompressed==true

					var gzPath = CldApi.GetPathToGZipFile(filePath);
					CldApi.CompressFile(filePath, gzPath);

					var gz = new FileInfo(gzPath);

					if(localCachedFile != null 
						&& localCachedFile.metadata.contentSize == gz.Length 
						&& CldApi.ComputeMd5HashOfFile(gzPath) == localCachedFile.metadata.md5)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The path is claimed for locking for the whole upload and released when the guard is
		/// disposed; a busy path throws.
		/// </summary>
		public FileWithMetaData UploadFileVersionedWithSync(string filePath, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			using (var syncGuard = SetFileAsSyncingScoped(filePath, SyncStatus.Locking) ?? throw new SynchronizationException(filePath, SyncStatus.Locking))
			{
				return UploadFileVersioned(filePath, sa, signalR, out responsecode);
			}
		}
		/// <summary>
		/// Makes no claim of its own, so callers hold the path; server metadata is fetched again
		/// for the cached id so the upload targets the current remote version. A 409 failure tries
		/// to put the file back into the tag before rethrowing.
		/// </summary>
		public FileWithMetaData UploadFileVersioned(string filePath, StatusAction sa, SignalRConnection signalR,
			out int responsecode)
		{
			responsecode = 0;
			FileWithMetaData localCachedFile = FindFileInProjectByName(_localCache, filePath);
			FileWithMetaData fileMetaData = localCachedFile;
			if (!CheckIfUploadNecessary(filePath, localCachedFile))
			{
				responsecode = 200;
				return fileMetaData;
			}

			FileWithMetaData fileToUpdate = null;
			if (localCachedFile != null)
			{
				fileToUpdate = _dataApi.GetFileMetaData(localCachedFile.metadata.id, out responsecode);
			}

			UpdateSyncStatus(filePath, SyncStatus.Uploading);
			sa?.Invoke(StatusEventType.Upload, 200, filePath);
			try
			{
				fileMetaData = UploadFile(filePath, localCachedFile, fileToUpdate, signalR, out responsecode);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(UploadFileVersioned), e, responsecode);
				if (responsecode == 409)
				{
					//try to tag file again in case it was untagged
					TagFileIfUntagged(filePath, out responsecode);
				}

				throw;
			}

			SaveLocalCache(true);
			return fileMetaData;
		}

		/// <summary>
		/// Files locked by the current user are refused with 409 and a null result, because those
		/// go through the versioned path. Otherwise the file is locked remotely, or created when
		/// the listing does not have it, uploaded, and unlocked in a finally block.
		/// </summary>
		public FileWithMetaData UploadFileUnversioned(string filePath, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 0;
			FileWithMetaData localCachedFile = FindFileInProjectByName(_localCache, filePath);
			FileWithMetaData fileMetaData = localCachedFile;
			if (localCachedFile != null)
			{
				if (localCachedFile.lockedBy == CurrentLoggedInUserId)
				{
					responsecode = 409;
					return null;
				}
			}

			if (!CheckIfUploadNecessary(filePath, localCachedFile))
			{
				responsecode = 200;
				return fileMetaData;
			}

			// possible speedup(RestAPI): consolidated upload, check and lock,  into reduce round trips to server with additional REST API
			FileWithMetaData lockedFileMetaData = FindFileInProjectByName(_remoteProject, filePath); //try to get locked if already existing

			if (lockedFileMetaData == null)
			{
				lockedFileMetaData = CreateEmptyFile(filePath, out responsecode);
			}
			else
			{
				LockFileUnversioned(lockedFileMetaData, out responsecode); //lock existing
			}

			UpdateSyncStatus(filePath, SyncStatus.Uploading);
			sa?.Invoke(StatusEventType.Locked, responsecode, filePath);
			try
			{
				fileMetaData = UploadFile(filePath, localCachedFile, lockedFileMetaData, signalR, out responsecode);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(UploadFileUnversioned), e, responsecode);
				if (responsecode == 409)
				{
					//try to tag file again in case it was untagged
					TagFileIfUntagged(filePath, out responsecode);
				}
				throw;
			}
			finally
			{
				// Unlocking in the finally block means a failed upload still releases the remote
				// lock; the result is then read back from the cache, which the unlock updated.
				try
				{
					UnlockFileUnversioned(lockedFileMetaData, out responsecode); //unlock            
					fileMetaData = FindFileInProjectById(_localCache, lockedFileMetaData.metadata.id);
				}
				finally
				{
					sa?.Invoke(StatusEventType.Unlocked, responsecode, filePath);
				}
			}

			SaveLocalCache(true);
			return fileMetaData;
		}



		/// <summary>
		/// The cache file lives in the CldApi.GmiConnectedFolder folder under the partition root,
		/// with a name built from the tag id.
		/// </summary>
		private string LocalCacheFileName()
		{
			return Path.Combine(ProjectPartitionRootPath, CldApi.GmiConnectedFolder, _localCache.GetFileName(_dataApi.TagId));
		}

		public string GetFullPathInsideProjectLocalRootPath(FileWithMetaData file)
		{
			return CldApi.GetFullPathInsideProjectLocalRootPath(file, ProjectLocalRootPath);
		}

		public string GetFullPathInsideProjectLocalRootPath(string pathToFile)
		{
			return CldApi.GetFullPathInsideProjectLocalRootPath(pathToFile, ProjectLocalRootPath);
		}

		public string GetRelativePath(string pathToFile)
		{
			return CldApi.GetRelativePath(pathToFile, ProjectLocalRootPath);
		}

		public string GetRelativeFileName(string pathToFile)
		{
			return CldApi.GetRelativeFileName(pathToFile, ProjectLocalRootPath);
		}

		/// <summary>
		/// Claims every path, downloads all of them in parallel tasks, then reports each one:
		/// successes leave the download queue, corrupt gzip files leave it without a retry, and
		/// other failures increase the attempt count. Failed entries are removed from the caller's
		/// list, and the result is false if any download failed.
		/// </summary>
		private bool DownloadFilesAsync(StatusAction sa, SignalRConnection signalR, List<Tuple<FileWithMetaData, FileWithMetaData, string>> files)
		{
			bool hasExceptions = false;
			int[] responsecodes = null;
			Task[] tasks = null;

			using (var listGuard = new DisposableList<ScopeGuard>())
			{
				// Lock the files from being modified.
				for (int i = files.Count - 1; i >= 0; i--)
				{
					// The loop runs backwards so RemoveAt does not shift entries not yet visited;
					// a path already claimed elsewhere is dropped from both the batch and the
					// download queue.
					var syncGuard = SetFileAsSyncingScoped(files[i].Item3, SyncStatus.Downloading);
					if (syncGuard != null)
					{
						listGuard.Add(syncGuard);
					}
					else
					{
						m_downloadQueue.TryRemove(files[i].Item3, out _);
						files.RemoveAt(i);
					}
				}

				responsecodes = new int[files.Count()];

				tasks = new Task[files.Count()];

				for (int i = 0; i < files.Count(); i++)
				{
					(FileWithMetaData someRemoteFile, FileWithMetaData someLocalFile, string fullPathToFile) = files[i];

					// The index is copied per iteration so each task writes its own slot in
					// responsecodes.
					int index = i;
					tasks[i] = Task.Run(() =>
					{
						DownloadFile(fullPathToFile, someRemoteFile, someLocalFile, signalR, out responsecodes[index]);
					});
				}

				try
				{
					// WaitAll throws after all tasks end if any failed; failures are read from
					// each task below instead.
					Task.WaitAll(tasks);
				}
				catch (AggregateException)
				{
					// do not rethrow
				}
			}

			for (int i = files.Count() - 1; i >= 0; i--)
			{
				var fullPathToFile = files[i].Item3;
				Exception e = tasks[i].Exception;
				if (e == null)
				{
					sa?.Invoke(StatusEventType.Download, 200, fullPathToFile);

					// Successful downloads removed from queue
					m_downloadQueue.TryRemove(fullPathToFile, out _);
					continue;
				}

				// Task exceptions come wrapped in an AggregateException, so the inner one is the
				// error the download raised.
				Exception userVisibleException = e.InnerException;

				if (userVisibleException is ICSharpCode.SharpZipLib.SharpZipBaseException)
				{
					// corrupt files are not queued, they are to be deleted, queued delete task will be completed in next iteration
					m_downloadQueue.TryRemove(fullPathToFile, out _);
					sa?.Invoke(StatusEventType.CorruptFile, 200, fullPathToFile);
				}
				else
				{
					// A path missing from the queue starts at 1; DownloadFailed is reported once
					// the count reaches the maximum.
					int numberOfAttempts = m_downloadQueue.AddOrUpdate(fullPathToFile, 1, (_, attempts) => attempts + 1);
					if (IsMaxDownloadAttempts(numberOfAttempts))
						sa?.Invoke(StatusEventType.DownloadFailed, 200, fullPathToFile);
				}

				files.RemoveAt(i);
				Telemetry.TrackException(nameof(DownloadFilesAsync), userVisibleException, responsecodes[i]);
				AddDownSyncFileException(fullPathToFile);
				hasExceptions = true;
			}

			return !hasExceptions;
		}

		/// <summary>
		/// Compresses when the file exceeds 10 MiB, and tries a patch only when the file exceeds 2
		/// MiB, its compression state does not change, and the remote copy is at least 1024 bytes;
		/// for example a 12 MiB file whose remote copy is uncompressed gets a full upload. A full
		/// upload also runs when the patch returns nothing.
		/// </summary>
		private FileWithMetaData UploadFile(string filePath, FileWithMetaData localCachedFile, FileWithMetaData remoteFileToUpdate, SignalRConnection signalR, out int responsecode)
		{
			var fileInfo = new FileInfo(filePath);
			bool compressBeforeUpload = fileInfo.Length > _compressionThreshold;
			bool shouldBeCompressedAfterUpload = compressBeforeUpload && !remoteFileToUpdate.metadata.isCompressed;
			bool shouldBeUncompressedAfterUpload = !compressBeforeUpload && remoteFileToUpdate.metadata.isCompressed;
			bool tooSmallToPatchFile = remoteFileToUpdate.metadata.contentSize < _tooSmallToPatchThreshold;

			FileWithMetaData fileMetaData = null;

			responsecode = 0;

			if (fileInfo.Length > _patchFileThreshold && !shouldBeCompressedAfterUpload && !shouldBeUncompressedAfterUpload && !tooSmallToPatchFile)
			{
				fileMetaData = _dataApi.UploadPatch(filePath, localCachedFile, remoteFileToUpdate, ProjectLocalRootPath, compressBeforeUpload, signalR, out responsecode);
				if (fileMetaData != null)
				{
					_localCache.UpdateCache(fileMetaData);
				}
			}

			if (fileMetaData == null)
			{
				fileMetaData = _dataApi.UploadFile(filePath, remoteFileToUpdate.metadata.id, ProjectLocalRootPath, compressBeforeUpload, out responsecode);
				if (fileMetaData != null)
				{
					//will be updated again in SyncFiles
					_localCache.UpdateCache(fileMetaData);
				}
			}

			// When a compressed file becomes small enough to go uncompressed, the leftover .gz
			// file is removed.
			if (shouldBeUncompressedAfterUpload)
			{
				//Local file should not be compressed when uploading but still have gz file from GZip compression
				__delete(CldApi.GetPathToGZipFile(filePath));
			}

			// Save local cache. (even if file removed)
			SaveLocalCache(true);
			return fileMetaData;
		}

		/// <summary>
		/// Only files under the tag folder are handled; if the tagged listing lacks the file, the
		/// whole project listing is fetched, which is costly, and a match found there is tagged
		/// again.
		/// </summary>
		private void TagFileIfUntagged(string filePath, out int responsecode)
		{
			responsecode = 200;
			if (!isFileInsideProjectDirectory(filePath))
			{
				return;
			}

			FileWithMetaData newFileFoundInProject = FindFileInProjectByName(
				_remoteProject, filePath);

			if (newFileFoundInProject == null)
			{
				// Slow case.
				var telemetryProperties = new Dictionary<string, string>()
				{
					{ "filePath", filePath },
				};
				Telemetry.TrackEvent("Expensive request called: GetProjectFiles with no parameters", telemetryProperties);
				var refreshedRemoteProject = _dataApi.GetProjectFiles(_dataApi.ProjectId, null, out responsecode, out _);

				newFileFoundInProject = FindFileInProjectByName(refreshedRemoteProject, filePath);
				if (newFileFoundInProject != null)
				{
					Telemetry.TrackEvent("Tagged an untagged file", telemetryProperties);
					_dataApi.TagProjectFiles(_dataApi.TagId, new List<string>()
					{
						newFileFoundInProject.metadata.id
					}, out _);
				}
			}
		}


		private void LockFileUnversioned(FileWithMetaData lockThisFile, out int responsecode)
		{
			responsecode = 0;
			try
			{
				FilesToLockUnversioned addToThis = new FilesToLockUnversioned()
				{
					files = new List<FileToLockUnversioned>()
					{
						new FileToLockUnversioned(lockThisFile.metadata.id)
					}
				};

				// First() throws when the server returns no file, which lands in the catch and is
				// rethrown.
				FileWithMetaData fileToLock = _dataApi.LockFilesUnversioned(addToThis, out responsecode).First();
				_localCache.UpdateCache(fileToLock);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(LockFileUnversioned), e, responsecode);
				throw;
			}

		}

		/// <summary>
		/// Locks many files in one request and stores each returned entry in the cache;
		/// DeleteFolders calls it with chunks of 100.
		/// </summary>
		private void LockFilesUnversioned(List<FileWithMetaData> lockTheseFiles, out int responsecode)
		{
			responsecode = 0;
			try
			{
				FilesToLockUnversioned addToThis = new FilesToLockUnversioned()
				{
					files = lockTheseFiles.ConvertAll(new Converter<FileWithMetaData, FileToLockUnversioned>(file => new FileToLockUnversioned(file.metadata.id)))
				};
				var filesLocked = _dataApi.LockFilesUnversioned(addToThis, out responsecode);
				foreach (var fileLocked in filesLocked)
					_localCache.UpdateCache(fileLocked);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(LockFilesUnversioned), e, responsecode);
				throw;
			}
		}

		/// <summary>
		/// First() throws when the server returns no file; the cache is updated and saved only
		/// after a successful unlock.
		/// </summary>
		public void UnlockFileUnversioned(FileWithMetaData unlockThisFile, out int responsecode)
		{
			responsecode = 0;
			try
			{
				FileIDsToUnLock unlockThis = new FileIDsToUnLock()
				{
					filesIds = new List<string>()
					{
						unlockThisFile.metadata.id
					}
				};
				FileWithMetaData fileToUnLock = _dataApi.UnLockFiles(unlockThis, out responsecode).First();
				_localCache.UpdateCache(fileToUnLock);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException("UnLockFileUnversioned", e, responsecode);
				throw;
			}
		}

		/// <summary>
		/// Returns false on any failure, so callers can clean up files that may not exist without a
		/// check.
		/// </summary>
		private bool __delete(string filePath)
		{
			try
			{
				File.Delete(filePath);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Skips paths the folder rules block for upload, files the current user holds locked
		/// (those use the versioned path), and files whose signature file is still up to date.
		/// </summary>
		private void DirWatcher_FileEvent(object sender, FileSystemEventArgs e)
		{
			if (DirectoryModel != null && !DirectoryModel.ClearFileForUpload(e.FullPath, m_isStartedInFieldMode))
			{
				return;
			}

			var localFile = FindFileInProjectByName(_localCache, e.FullPath);
			if (CurrentLoggedInUserId == localFile?.lockedBy)
			{
				return;
			}

			if (_dataApi.IsSignatureFileUpToDate(e.FullPath))
			{
				return;
			}

			AddFileToUnversionedUploadQueue(e.FullPath);
		}

		/// <summary>
		/// Ignored files are dropped; the path is queued only if it can be claimed as
		/// WaitingUpload, so a file already queued or busy is not queued twice, and the claim is
		/// released by RemoveFileFromUnversionedUploadQueue.
		/// </summary>
		public void AddFileToUnversionedUploadQueue(string fullPath)
		{
			if (IsIgnoredFile(fullPath))
			{
				return;
			}

			if (SetFileAsSyncing(fullPath, SyncStatus.WaitingUpload))
			{
				m_unversionedUploadQueue.TryAdd(fullPath, 0x01);
			}
		}

		private void RemoveFileFromUnversionedUploadQueue(string fullPath)
		{
			m_unversionedUploadQueue.TryRemove(fullPath, out _);
			RemoveFileFromSyncing(fullPath);
		}

		private SyncStatus? GetSyncStatus(string fullPath)
		{
			if (FilesInSync.TryGetValue(fullPath, out var status))
				return status;
			return null;
		}

		/// <summary>
		/// Returns null when either path is already claimed; otherwise the returned guard releases
		/// both claims.
		/// </summary>
		private ScopeGuard SetFileAsRenamingScoped(string fileFrom, string fileTo)
		{
			if (!SetFileAsRenaming(fileFrom, fileTo))
			{
				return null;
			}

			return new ScopeGuard(() =>
			{
				RemoveFileFromRenaming(fileFrom, fileTo);
			});
		}

		/// <summary>
		/// Returns null when the path is already claimed; otherwise the returned guard removes the
		/// claim, so callers use it in a using block.
		/// </summary>
		private ScopeGuard SetFileAsSyncingScoped(string fullPath, SyncStatus status)
		{
			if (!SetFileAsSyncing(fullPath, status))
			{
				return null;
			}

			return new ScopeGuard(() =>
			{
				RemoveFileFromSyncing(fullPath);
			});
		}

		/// <summary>
		/// TryAdd fails for a path already present, ignoring case, which is what makes a claim
		/// exclusive.
		/// </summary>
		private bool SetFileAsSyncing(string fullPath, SyncStatus status)
		{
			return FilesInSync.TryAdd(fullPath, status);
		}

		/// <summary>
		/// Overwrites or adds the status without checking who holds the path; it is used to change
		/// the status of a path the caller already claimed.
		/// </summary>
		private void UpdateSyncStatus(string name, SyncStatus status)
		{
			FilesInSync[name] = status;
		}

		private void RemoveFileFromSyncing(string fullPath)
		{
			FilesInSync.TryRemove(fullPath, out _);
		}

		/// <summary>
		/// Returns None when the file is missing or matches the cache, and Cancel when the check
		/// itself throws; otherwise the user is asked whether to keep the local version (Yes) or
		/// take the cloud one (No).
		/// </summary>
		private DialogResult PromptIfSynchError(string filePath, FileWithMetaData localCachedFile, FileWithMetaData remoteFile)
		{
			DialogResult response = DialogResult.None;
			bool conflictOrError = false;

			// Only prompt if file already exists and there is a diff since last download/upload
			// or maybe Prompt before each Lock() unversioned. (althogh as we have just done a FileSync the info is the same)
			// Only prompt once per file - This function is called only once per file.

			var info = new FileInfo(filePath);
			if (!info.Exists)
			{
				return response;
			}

			try
			{
				if (localCachedFile != null)
				{
					// File is not compressed locally: Compare uncompressed sizes
					if (!localCachedFile.metadata.isCompressed &&
					    ((info.Length != localCachedFile.metadata.contentSize) ||
					     (CldApi.ComputeMd5HashOfFile(filePath) != localCachedFile.metadata.md5)))
					{
						conflictOrError = true;
					}
					else if (localCachedFile.metadata.md5Local != null)
					{
						// Compare local sizes
						if ((info.Length != localCachedFile.metadata.contentSizeLocal) ||
						    (CldApi.ComputeMd5HashOfFile(filePath) != localCachedFile.metadata.md5Local))
						{
							conflictOrError = true;
						}
					}
				}
				else if (remoteFile != null)
				{
					/* Logically this should never happen. But it's better with more checks */
					// Remote file exists, but there is no local version. File create failed, but the file exists on the file system
					conflictOrError = true;
				}
			}
			catch
			{
				return DialogResult.Cancel;
			}

			if (conflictOrError)
			{
				string slashFreePath = GetRelativeFileName(filePath) ?? "[Invalid filename]";

				response = MessageBox.Show(string.Format(Resources.Strings.SynchronizationError_Prompt, slashFreePath),
					Resources.Strings.SynchronizationError_Title,
					MessageBoxButtons.YesNoCancel);

				ValroLor.Logger.InfoFormat("Synchronization error: File {0}. User choice: {1}",
					filePath,
					response.ToString());
			}

			return response;
		}

		/// <summary>
		/// Refreshes the listing, then for each path checks that no rename is pending and downloads
		/// the cloud copy or only its signature when needed. It returns false on a pending rename
		/// or a cancelled prompt, while a failed download only skips that file.
		/// </summary>
		private bool EnsureFilesUpToDate(List<string> filePaths, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			// If the local cache is newer than the remote cache, the local cache would be overwritten.
			// Update the local cache instead.
			ForceUpdateRemoteProject(sa, signalR, out responsecode);

			foreach (var filePath in filePaths)
			{
				responsecode = 0;

				FileWithMetaData localCachedFile = FindFileInProjectByName(_localCache, filePath);
				FileWithMetaData remoteFile = null;
				if (localCachedFile != null)
				{
					remoteFile = FindFileInProjectById(_remoteProject, localCachedFile.metadata.id);
					// File was renamed since last sync.
					if (remoteFile == null)
					{
						return false;
					}

					// The id found at this path remotely has to be the cached file's id; a
					// different file now at the same path returns false.
					if (remoteFile.metadata.id != FindFileInProjectByName(_remoteProject, filePath)
						?.metadata.id) //file already exists with new name but with same name as cached file with new is
					{
						return false;
					}

					if (localCachedFile.metadata.name != remoteFile.metadata.name || localCachedFile.metadata.path != remoteFile.metadata.path)
					{
						//rename file or file not found in local cache with new cloud name
						return false;
					}
				}
				else
				{
					remoteFile = FindFileInProjectByName(_remoteProject, filePath);
				}

				if (remoteFile != null)
				{
					var syncConflict = PromptIfSynchError(filePath, localCachedFile, remoteFile);

					if (syncConflict == DialogResult.Cancel)
					{
						// User cancels Lock() / Synchronization.
						return false;
					}

					//download if missing and/or no match
					//download if newer then prompt users unless overridesetting
					bool isFileNewer = false;
					// A file counts as newer when it is not cached, has a lower cached revision,
					// or is missing on disk.
					if (localCachedFile == null ||
					    localCachedFile.metadata.rev < remoteFile.metadata.rev ||
					    !File.Exists(filePath))
					{
						isFileNewer = true;
					}

					// For example, no conflict (None) and a newer cloud revision download the
					// cloud copy; Yes keeps the local file even if the cloud is newer; None with
					// an older cloud revision does nothing.
					bool overwriteCachedVersion = false;
					if (syncConflict == DialogResult.Yes)
					{
						// User chooses to keep local version over confilct.
						overwriteCachedVersion = false;
					}
					else if (syncConflict == DialogResult.No || isFileNewer)
					{
						// No conflict detected and file is newer. I.e. overwrite local file with cached version.
						// or user chooses "NO" to prompt above.
						overwriteCachedVersion = true;
					}

					try
					{
						if (overwriteCachedVersion)
						{
							UpdateSyncStatus(filePath, SyncStatus.Downloading);
							DownloadFile(filePath, remoteFile, localCachedFile, signalR, out responsecode);
						}
						else if (isFileNewer)
						{
							// Local file may or may not be valid, but we are keeping it or we don't have a remote cachce to download from anyway.
							// But we are missing the sig file. Download just the sig file.
							UpdateSyncStatus(filePath, SyncStatus.Downloading);
							FileWithMetaData fileMetaData = _dataApi.DownloadSignatureFileForVersionedLock(remoteFile, ProjectLocalRootPath, out responsecode);
							_localCache.UpdateCache(fileMetaData);
							SaveLocalCache(true);
						}
					}
					catch (Exception e)
					{
						Telemetry.TrackException(nameof(EnsureFileUpToDate), e, responsecode);
						continue;
					}

					UpdateSyncStatus(filePath, SyncStatus.Locking);
				}
			}

			return true;
		}

		private bool EnsureFileUpToDate(string filePath, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			return EnsureFilesUpToDate(new List<string> { filePath }, sa, signalR, out responsecode);
		}

		/// <summary>
		/// Files not in the cache report NotInProject with every output set to null.
		/// </summary>
		public LockStatus GetLockStatus(string filePath, out string lockedby, out string lockedbyDisplayName, out string lockedByPrincipalName, out string lockTimeStamp)
		{
			var localCachedFile = FindFileInProjectByName(_localCache, filePath);

			if (localCachedFile == null)
			{
				lockedby = null;
				lockedbyDisplayName = null;
				lockedByPrincipalName = null;
				lockTimeStamp = null;
				return LockStatus.NotInProject;
			}

			return GetLockStatus(localCachedFile, filePath, out lockedby, out lockedbyDisplayName, out lockedByPrincipalName,
				out lockTimeStamp);
		}

		public LockStatus GetLockStatus(FileWithMetaData localCachedFile, string filePath, out string lockedby, out string lockedbyDisplayName, out string lockedByPrincipalName, out string lockTimeStamp)
		{
			var syncStatus = GetSyncStatus(filePath);

			lockedby = getLockedBy(localCachedFile, syncStatus);
			lockedbyDisplayName = getLockedByDisplayName(localCachedFile, syncStatus);
			lockedByPrincipalName = localCachedFile.lockedByPrincipalName;
			// The lock time is shown in local time as day.month.year hours:minutes:seconds.
			lockTimeStamp = string.Format("{0:dd.MM.yyyy HH:mm:ss}", localCachedFile.lockTimestamp.ToLocalTime());
			if (string.IsNullOrWhiteSpace(lockedby))
			{
				return LockStatus.NotLocked;
			}

			if (string.Equals(lockedby, CurrentLoggedInUserId))
			{
				return LockStatus.LockedByMe;
			}

			return LockStatus.LockedByOther;
		}

		/// <summary>
		/// While the path is claimed, a status text replaces the user id, so GetLockStatus reports
		/// LockedByOther for files being synced, even the user's own.
		/// </summary>
		private string getLockedBy(FileWithMetaData checkThisFileForLock, SyncStatus? syncStatus)
		{
			//Get LockStatus-string, used to display in client
			if (syncStatus != null)
			{
				switch ((SyncStatus)syncStatus)
				{
					case SyncStatus.Downloading:
						return "Downloading...";
					case SyncStatus.Uploading:
						return "Uploading...";
					case SyncStatus.Unlocking:
						return "Unlocking...";
					case SyncStatus.Locking:
						return "Locking...";
					case SyncStatus.WaitingUpload:
						return "Waiting for upload...";
					case SyncStatus.Renaming:
						return "Renaming...";
					case SyncStatus.Deleting:
						return "Deleting...";
				}
			}
			return checkThisFileForLock.lockedBy;
		}
		private string getLockedByDisplayName(FileWithMetaData checkThisFileForLock, SyncStatus? syncStatus)
		{
			//Get LockStatus-string, used to display in client
			if (syncStatus != null)
			{
				switch ((SyncStatus)syncStatus)
				{
					case SyncStatus.Downloading:
						return Resources.Strings.SyncStatus_Downloading;
					case SyncStatus.Uploading:
						return Resources.Strings.SyncStatus_Uploading;
					case SyncStatus.Unlocking:
						return Resources.Strings.SyncStatus_Unlocking;
					case SyncStatus.Locking:
						return Resources.Strings.SyncStatus_Locking;
					case SyncStatus.WaitingUpload:
						return Resources.Strings.SyncStatus_WaitingUpload;
					case SyncStatus.Renaming:
						return Resources.Strings.SyncStatus_Renaming;
					case SyncStatus.Deleting:
						return Resources.Strings.SyncStatus_Deleting;
				}
			}
			return checkThisFileForLock.lockedByDisplayName;
		}

		/// <summary>
		/// Replaces the model with the default folders; when the model file is not yet in the
		/// cache, it is saved and uploaded at once while claimed, and anything but 200 throws.
		/// </summary>
		public void SetDefaultDirectoryModel(StatusAction sa, SignalRConnection signalR)
		{
			int responsecode;
			String pathToDirModelFile = IncludeFolderFullPathToFileName;

			var wasAlreadyInProject = FindFileInProjectByName(_localCache, pathToDirModelFile) != null;

			DirectoryModel.SetDirectories(MakeDefaultDirectoryModel());
			DirectoryModel.MustReloadFromDisk = false;

			if (!wasAlreadyInProject)
			{
				//   must update server right away, because other must be able to get server data
				responsecode = 0;
				// The guard reports the Upload status with the final responsecode, even when the
				// upload throws.
				using (new ScopeGuard(() => { sa?.Invoke(StatusEventType.Upload, responsecode, pathToDirModelFile); }))
				{
					using ((SetFileAsSyncingScoped(pathToDirModelFile, SyncStatus.WaitingUpload) ??
					        throw new SynchronizationException(pathToDirModelFile, SyncStatus.WaitingUpload)))
					{
						DirectoryModel.SaveToFile();
						UploadFileUnversioned(pathToDirModelFile, sa, signalR, out responsecode);
						if (responsecode != 200)
						{
							throw new Exception($"Could not upload: {s_DirModelFileName}.");
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a model with one recursive entry for the whole partition folder, read and written
		/// in office mode and download-only in field mode.
		/// </summary>
		private DirectoryModel MakeDirectoryModelForUserDir()
		{
			DirectoryModel blankModel = new DirectoryModel(ProjectPartitionRootPath, null, DirectoryIgnoreFilter, CurrentLoggedInUserId);

			string tagName = Path.GetFileName(ProjectPartitionRootPath);
			var includeSelf = new IncludeDirectory();
			includeSelf.Name = tagName;
			includeSelf.Path = tagName; //includInRoot
			includeSelf.OfficeMode = DirSyncMode.UpAndDown;
			includeSelf.FieldMode = DirSyncMode.Download;
			includeSelf.Recurse = true;

			blankModel.AddDirectory(includeSelf, ProjectPartitionRootPath, true);

			return blankModel;
		}

		/// <summary>
		/// Three entries: the partition folder without recursion, Pictures both ways in office
		/// mode, and Field Registration download-only in office mode and off in field mode.
		/// </summary>
		private DirectoryModel MakeDefaultDirectoryModel()
		{
			DirectoryModel blankModel = new DirectoryModel(ProjectPartitionRootPath, IncludeFolderFullPathToFileName, DirectoryIgnoreFilter, CurrentLoggedInUserId);

			string tagName = Path.GetFileName(ProjectPartitionRootPath);
			var includeSelf = new IncludeDirectory(); //includePath(Inside root)
			includeSelf.Name = tagName; // display name
			includeSelf.Path = tagName; // relative path inside project
			includeSelf.OfficeMode = DirSyncMode.UpAndDown;
			includeSelf.FieldMode = DirSyncMode.Download;

			includeSelf.Recurse = false;

			blankModel.AddDirectory(includeSelf, ProjectPartitionRootPath, true);

			var includePicture = new IncludeDirectory();
			includePicture.Name = "Pictures"; // display name
			includePicture.Path = tagName + @"\Pictures"; // relative path inside project
			includePicture.OfficeMode = DirSyncMode.UpAndDown;
			includePicture.FieldMode = DirSyncMode.Download;

			string fullPictureFolderName = Path.Combine(ProjectPartitionRootPath, "Pictures");

			blankModel.AddDirectory(includePicture, fullPictureFolderName, false);

			var includeLog = new IncludeDirectory();
			includeLog.Name = "Field Registration"; // display name
			includeLog.Path = tagName + @"\Field Registration"; // relative path inside project
			includeLog.OfficeMode = DirSyncMode.Download;
			includeLog.FieldMode = DirSyncMode.None;

			string folderName = Path.Combine(ProjectPartitionRootPath, "Field Registration");

			blankModel.AddDirectory(includeLog, folderName, false);
			return blankModel;
		}

		/// <summary>
		/// Rejects folders outside the partition root, and only asks to add a folder the model does
		/// not yet contain; the model file is then locked, retrying as long as the user picks
		/// Retry, changed, and unlocked with the changes uploaded.
		/// </summary>
		public void AddIncludeFolderPromptIfNew(string includeFolder, StatusAction sa, SignalRConnection signalR)
		{
			if (DirectoryModel == null) //change project not started
			{
				return;
			}

			// Check that the folder is inside the project.relative
			if (!includeFolder.IsInSubdirectoryOf(ProjectPartitionRootPath))
			{
				MessageBox.Show(
					Resources.Strings.IncludeFolder_SyncFolderOutsideProjDir,
					@"", //titleOpenProp
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk); //iconOpenProp

				return;
			}

			int responsecode = 0;

			if (!IsIncludeFolderInModel(includeFolder, sa, signalR))
			{
				if (MessageBox.Show(
						Resources.Strings.IncludeFolder_SyncFolderAddPrompt,
						@"", //titleOpenProp
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question
					) != DialogResult.Yes)
				{
					return;
				}

				// This function is called at "Start sync on selected folders". So dirModelFilename should already be present. We don't use the try catch if an exception is thrown.
				// Update can take a while. Then an alternative shoul be to store a local/temp version of the list, and eventually append it for a later timer event (writh handling..) when list is available again.
				while (true)
				{
					try
					{
						// LockFileVersioned throws when the model file cannot be locked, for
						// example when another user holds it, which leads to the retry prompt.
						LockFileVersioned(IncludeFolderFullPathToFileName, sa, signalR, out responsecode);
					}
					catch
					{
						GetLockStatus(IncludeFolderFullPathToFileName, out var lockedBy, out var lockedByDisplay, out var lockedByPrincipalName, out var lockedTimeStamp);

						if (MessageBox.Show(
								string.Format(
									Resources.Strings.IncludeFolder_SyncFolderLockedByOther,
									s_DirModelFileName,
									lockedByDisplay ?? Resources.Strings.LockedBy_None),
								"", //titleOpenProp
								MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Exclamation
							) != DialogResult.Retry)
						{
							return;
						}

						continue;

					}

					break;
				}

				//this part is thread safe because another Save action is not possible until GW process this Save, and in meanwhile the thread will be idle
				AddIncludeFoldersToProject(new List<string> { includeFolder }, sa, signalR);

				UnLockFile(IncludeFolderFullPathToFileName, true, sa, signalR, out responsecode);
			}
		}

		/// <summary>
		/// Reloads first so folders added by others are kept, and adds only folders not already
		/// present, each non-recursive, both ways in office mode and off in field mode.
		/// </summary>
		public void AddIncludeFoldersToProject(List<string> includeFolders, StatusAction sa, SignalRConnection signalR)
		{
			ReloadDirectoryModel(sa, signalR);

			foreach (var str in includeFolders)
			{
				if (DirectoryModel.GetIncDir(str, false) == null)
				{
					//include non-recursive is default for user when adding folders through this function
					DirectoryModel.AddDirectory(false, DirSyncMode.UpAndDown, DirSyncMode.None, str, false, false);
				}
			}

			DirectoryModel.SaveToFile();
		}

		/// <summary>
		/// Opens the cache file exclusively, creating its folder when needed, and keeps the stream
		/// open for SaveLocalCache; unreadable content leaves an empty cache instead of failing.
		/// </summary>
		public void LoadLocalCache()
		{
			lock (_localCache)
			{
				var localFile = LocalCacheFileName();

				var localDirectory = Path.GetDirectoryName(localFile);
				if (!Directory.Exists(localDirectory))
				{
					Directory.CreateDirectory(localDirectory);
				}

				_localCacheStream = new FileStream(localFile, FileMode.OpenOrCreate, FileAccess.ReadWrite,
					FileShare.None);
				try
				{
					_localCache.Reset();
					_localCache.LoadFromStream(_localCacheStream);
				}
				catch (Exception e)
				{
					_localCache.Reset();
					Telemetry.TrackException(nameof(LoadLocalCache), e);
				}
			}
		}

		/// <summary>
		/// No watcher is created in field mode, so local changes are never queued for upload there.
		/// </summary>
		public void SetupDirectoryWatcher(StatusAction sa)
		{
			if (!m_isStartedInFieldMode)
			{
				DirWatcher = new ProjectDirectoryWatcher(
					ProjectPartitionRootPath,
					FileIgnoreFilter,
					DirectoryIgnoreFilter,
					DirWatcher_FileEvent,
					sa
				);
			}
		}

		public void DisposeDirectoryWatcher()
		{
			try
			{
				DirWatcher?.Dispose();
			}
			catch
			{
				// not for this
			}

			DirWatcher = null;
		}

		public void SetStartedInFieldMode(bool isStartedInFieldMode)
		{
			m_isStartedInFieldMode = isStartedInFieldMode;
		}

		public ProjectDirectoryWatcher DirWatcher { get; set; } = null;

		/// <summary>
		/// The name is resolved against the partition root, and a file only counts when the remote
		/// listing has it with a size above 0.
		/// </summary>
		public bool FileExistsInProject(string fileName)
		{
			fileName = CldApi.GetFullPathInsideProjectLocalRootPath(fileName, ProjectPartitionRootPath);
			FileWithMetaData checkThisFileFromProject = FindFileInProjectByName(_remoteProject, fileName);
			if (checkThisFileFromProject != null)
			{
				//need to have a filesize, or file exist but is empty
				if (checkThisFileFromProject.metadata.contentSize > 0)
				{
					return true;
				}
			}

			return false;
		}

		public void FindFileInWebApp(FileWithMetaData file)
		{
			_dataApi.FindFileInWebApp(file);
		}

		public void FindFileInWebApp(string fileName)
		{
			FileWithMetaData fileToLock = FindFileInProjectByName(_localCache, fileName);
			if (fileToLock == null)
			{
				throw new Exception("Didn't find file");
			}

			_dataApi.FindFileInWebApp(fileToLock);
		}

		public void SetProjectId(string projectId)
		{
			_dataApi.SetProjectId(projectId);
		}

		public void SetTagId(string tagId)
		{
			_dataApi.SetTagId(tagId);
		}

		public void SetTagName(string tagName)
		{
			_tagName = tagName;
		}

		public void setTagCategory(TagCategory tagCategory)
		{
			_tagCategory = tagCategory;
		}

		/// <summary>
		/// Sets both roots and re-creates either folder if it is missing.
		/// </summary>
		public void SetAndCreateRootPaths(string path, string partitionpath)
		{
			ProjectLocalRootPath = path;
			//project might have been deleted, have to re-create the local directory for the project
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			ProjectPartitionRootPath = partitionpath;
			//project might have been deleted, have to re-create the local directory for the project
			if (!Directory.Exists(partitionpath))
			{
				Directory.CreateDirectory(partitionpath);
			}
		}

		/// <summary>
		/// Sends id, MD5 and revision so the server can check which version is being locked; the
		/// result goes into the cache, which is saved.
		/// </summary>
		public void LockFile(FileWithMetaData lockThisFile, out int responsecode)
		{
			responsecode = 0;
			try
			{
				FilesToLock addToThis = new FilesToLock()
				{
					files = new List<FileToLock>()
					{
						new FileToLock(
							lockThisFile.metadata.id, lockThisFile.metadata.md5, lockThisFile.metadata.rev)
					}
				};

				FileWithMetaData fileToLock = _dataApi.LockFiles(addToThis, out responsecode).First();
				_localCache.UpdateCache(fileToLock);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(LockFile), e, responsecode);
				throw;
			}
		}

		/// <summary>
		/// A filter check that throws counts as ignored, so such a path is not synced.
		/// </summary>
		public bool IsIgnoredFile(string filePath)
		{
			try
			{
				return
					FileFilterHelper.FolderWildCardMatch(Path.GetDirectoryName(filePath), DirectoryIgnoreFilter) ||
					FileFilterHelper.FileNameWildCardMatch(filePath, FileIgnoreFilter);
			}
			catch(Exception e)
			{
				ValroLor.Logger.Error(e);
				return true;
			}
		}

		/// <summary>
		/// Already locked by the current user returns at once. Otherwise it claims the path,
		/// ensures the local copy is current, fails if someone else holds the lock, and creates the
		/// file remotely when it is not cached or locks it. The Locked status is reported in every
		/// case.
		/// </summary>
		public void LockFileVersioned(string filePath, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 100;

			if (IsIgnoredFile(filePath))
			{
				ValroLor.Logger.Warn($"LockFileVersioned: Attempt to upload file matching ignore filters: {filePath}");
				throw new Exception("Lock failed");
			}

			FileWithMetaData localCachedFile = FindFileInProjectByName(_localCache, filePath);

			// File already locked by me. No need to do anything.
			if (localCachedFile != null && localCachedFile.lockedBy == CurrentLoggedInUserId)
			{
				return;
			}

			try
			{
				using (var syncGuard = SetFileAsSyncingScoped(filePath, SyncStatus.Locking) ??
				              throw new SynchronizationException(filePath, SyncStatus.Locking))
				{
					if (!EnsureFileUpToDate(filePath, sa, signalR, out responsecode)) // write access in EnsureFileUpToDate
					{
						throw new Exception("Lock failed");
					}

					//check again
					localCachedFile = FindFileInProjectByName(_localCache, filePath);
					// The cache is read again because EnsureFileUpToDate may have refreshed it.
					if (localCachedFile != null &&
					    (localCachedFile.lockedBy != CurrentLoggedInUserId &&
					     !string.IsNullOrWhiteSpace(localCachedFile.lockedBy)))
					{
						throw new Exception("Lock failed");
					}

					if (localCachedFile == null)
					{
						// During EnsureFileUpToDate()
						CreateEmptyFile(filePath, out responsecode);
					}
					else
					{
						LockFile(localCachedFile, out responsecode);
					}
				}
			}
			finally
			{
				sa?.Invoke(StatusEventType.Locked, responsecode, filePath);
			}
		}

		/// <summary>
		/// Removes ignored paths from the caller's list, claims every remaining path or returns
		/// with nothing locked, ensures they are up to date, then locks known files and creates
		/// unknown ones in chunks of 100; the result lists the files now locked by the current
		/// user.
		/// </summary>
		public List<string> LockFilesVersioned(List<string> filesToLock, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 0;

			var fileLocked = new List<string>();
			var filesToLockVersioned = new List<FileWithMetaData>();
			var filesToCreate = new List<string>();

			for (int i = filesToLock.Count - 1; i >= 0; i--)
			{
				if (IsIgnoredFile(filesToLock[i]))
				{
					ValroLor.Logger.Warn($"LockFilesVersioned: Attempt to upload file matching ignore filters: {filesToLock[i]}");
					filesToLock.RemoveAt(i);
				}
			}

			try
			{
				using (var listGuard = new DisposableList<ScopeGuard>())
				{
					// Lock the files from being modified until we lock them.
					for (int i = 0; i < filesToLock.Count(); i++)
					{
						var syncGuard = SetFileAsSyncingScoped(filesToLock[i], SyncStatus.Locking);
						if (syncGuard != null)
						{
							listGuard.Add(syncGuard);
						}
						else
						{
							// Returning disposes the guards already taken, so no partial set of
							// claims stays behind.
							return fileLocked; // Since syncguard failed, also break. So we release all locks immideately.
						}
					}

					if (!EnsureFilesUpToDate(filesToLock, sa, signalR, out responsecode))
					{
						return fileLocked;
					}

					for (int i = 0; i < filesToLock.Count(); i++)
					{
						string file = filesToLock[i];
						// EnsureFilesUpToDate can have updated the local cache, so we re-fetch here again
						var localCachedFileProject = FindFileInProjectByName(_localCache, file);

						// If file doesn't exist in Project, prepare for creating the file
						if (localCachedFileProject == null)
						{
							filesToCreate.Add(file);
						}
						// If the file is allready locked by current user, it is not included in the lock-list.
						// Assume that the LocalCache already is correct
						else if (localCachedFileProject.lockedBy == null)
						{
							filesToLockVersioned.Add(localCachedFileProject);
						}
						else if (localCachedFileProject.lockedBy == CurrentLoggedInUserId)
						{
							fileLocked.Add(file);
						}

						if (filesToLockVersioned.Count > 0)
						{
							// Chunks are sent at 100 files or at the last path; for example 250
							// unlocked files are locked as 100, 100 and 50.
							if ((filesToLockVersioned.Count() == 100) || ((i == (filesToLock.Count() - 1))))
							{
								var lockedFiles = LockBunchOfFiles(filesToLockVersioned, out responsecode);
								if (lockedFiles.Count == 0)
								{
									break;
								}

								fileLocked.AddRange(lockedFiles.Select(file =>
									CldApi.GetFullPathInsideProjectLocalRootPath(file, ProjectLocalRootPath)));
								filesToLockVersioned.Clear();
							}
						}

						// Create all the files left. This chunkify also avoids SocketExceptionFactory exceptions from the backend
						if (filesToCreate.Count > 0)
						{
							if ((filesToCreate.Count() == 100) || ((i == (filesToLock.Count() - 1))))
							{
								var newFiles = CreateEmptyFiles(filesToCreate, out responsecode);
								if (newFiles.Count == 0)
								{
									//failed to create files list
									break;
								}

								fileLocked.AddRange(newFiles.Select(file =>
									CldApi.GetFullPathInsideProjectLocalRootPath(file, ProjectLocalRootPath)));
								filesToCreate.Clear();
							}
						}
					}
				}
			}
			finally
			{
				foreach (var file in filesToLock)
				{
					sa?.Invoke(StatusEventType.Locked, responsecode, file);
				}
			}

			return fileLocked;
		}

		/// <summary>
		/// Returns an empty list on any failure, which makes LockFilesVersioned stop.
		/// </summary>
		private List<FileWithMetaData> LockBunchOfFiles(List<FileWithMetaData> filesToLock, out int responsecode)
		{
			responsecode = 0;
			try
			{
				FilesToLock addToThis = new FilesToLock()
				{
					files = filesToLock.ConvertAll(file =>
						new FileToLock(
							file.metadata.id, file.metadata.md5, file.metadata.rev
						)
					)
				};

				List<FileWithMetaData> lockedFiles = _dataApi.LockFiles(addToThis, out responsecode);
				foreach (var fileToLock in lockedFiles)
				{
					//save to local cache is automatic only for this function, because this function is used internaly
					_localCache.UpdateCache(fileToLock);
				}

				SaveLocalCache(true);

				return lockedFiles;
			}
			catch (Exception e)
			{
				Telemetry.TrackException("LockFiles", e, responsecode);
				return new List<FileWithMetaData>();
			}
		}

		/// <summary>
		/// Returns false on any failure, which stops the UnlockFiles worker.
		/// </summary>
		private bool UnlockBunchOfFiles(List<FileWithMetaData> filesToUnlock, out int responsecode, StatusAction sa)
		{
			responsecode = 0;
			try
			{
				FileIDsToUnLock unlockThis = new FileIDsToUnLock()
				{
					filesIds = filesToUnlock.ConvertAll(file => file.metadata.id)
				};

				var unlockedFiles = _dataApi.UnLockFiles(unlockThis, out responsecode);
				foreach (var fileToLock in unlockedFiles)
				{
					//save to local cache is automatic only for this function, because this function is used internaly
					_localCache.UpdateCache(fileToLock); // changes lockStatus in localCache
				}

				SaveLocalCache(true); //force save to disk
				return true;
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(UnlockFiles), e, responsecode);
				return false;
			}
		}

		/// <summary>
		/// Forces the release through the server and updates the cache; failures are rethrown.
		/// </summary>
		public void UnLockFileForced(FileWithMetaData unlockThisFile, out int responsecode)
		{
			responsecode = 0;
			ValroLor.Logger.InfoFormat("Unlock file forced: {0}, Id: {1}, Md5: {2}, Rev: {3}",
				Path.Combine(unlockThisFile.metadata.path, unlockThisFile.metadata.name),
				unlockThisFile.metadata.id,
				unlockThisFile.metadata.md5,
				unlockThisFile.metadata.rev);
			try
			{
				FileIDsToUnLock unlockThis = new FileIDsToUnLock()
				{
					filesIds = new List<string>()
					{
						unlockThisFile.metadata.id
					}
				};

				FileWithMetaData fileToUnLock = _dataApi.UnLockFilesForced(unlockThis, out responsecode).First();
				_localCache.UpdateCache(fileToUnLock);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(UnLockFileForced), e, responsecode);
				throw;
			}
		}

		/// <summary>
		/// A path not in the cache leaves responsecode at 404 and does nothing.
		/// </summary>
		public void UnLockFileForced(string filePath, out int responsecode)
		{
			responsecode = 404; //not found
			FileWithMetaData unlockThisFile = FindFileInProjectByName(_localCache, filePath);

			if (unlockThisFile == null)
			{
				return;
			}

			UnLockFileForced(unlockThisFile, out responsecode);
		}

		/// <summary>
		/// Only files the current user holds locked are processed; a file empty both locally and
		/// remotely is deleted instead of unlocked, and otherwise changes can be uploaded before
		/// the unlock.
		/// </summary>
		public void UnLockFile(string filePath, bool uploadchanges, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			//Single file unlock is used for VBA calls and by GemAPI 2

			responsecode = 0;

			FileWithMetaData unlockThisFile = FindFileInProjectByName(_localCache, filePath);
			if (unlockThisFile == null || unlockThisFile.lockedBy != CurrentLoggedInUserId) //file may have been renamed since last sync or file locked in remote project
			{
				return;
			}

			try
			{
				using (var syncGuard = SetFileAsSyncingScoped(filePath, SyncStatus.Unlocking) ??
				              throw new SynchronizationException(filePath, SyncStatus.Unlocking))
				{
					// A size of 0 on both sides means the file was created but never filled, so it
					// is removed from the project.
					if (getContentSize(filePath) == 0 && unlockThisFile.metadata.contentSize == 0)
					{
						DeleteFile(unlockThisFile, sa, out responsecode);
						return;
					}

					if (uploadchanges)
					{
						// Block unlock from removing status Unlocking from the file.
						m_versionedUploadQueue.TryAdd(filePath, 0x01);
						using (new ScopeGuard(() =>
						       {
							       m_versionedUploadQueue.TryRemove(filePath, out _);
						       }))
						{
							UploadFileVersioned(filePath, sa, signalR, out responsecode);
						}

						// Assuming that UploadFileVersioned() will raise an event that changes the state.
						// But in case it is not triggered, let's do it ourselves
						if (GetSyncStatus(filePath) != SyncStatus.Unlocking)
						{
							UpdateSyncStatus(filePath, SyncStatus.Unlocking);
							sa?.Invoke(StatusEventType.Upload, responsecode, filePath);
						}
					}

					FileIDsToUnLock unlockThis = new FileIDsToUnLock()
					{
						filesIds = new List<string>()
						{
							unlockThisFile.metadata.id
						}
					};

					FileWithMetaData fileToUnLock = _dataApi.UnLockFiles(unlockThis, out responsecode).First();
					_localCache.UpdateCache(fileToUnLock);
					SaveLocalCache(true);
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(UnLockFile), e, responsecode);
				throw;
			}
			finally
			{
				sa?.Invoke(StatusEventType.Unlocked, responsecode, filePath);
			}

			responsecode = 200;
		}

		/// <summary>
		/// Claims each path synchronously, dropping paths already busy from the caller's list, then
		/// hands the claims to a background task that uploads, deletes or unlocks the files in
		/// batches; the method returns 200 before that work is done.
		/// </summary>
		public void UnlockFiles(List<string> filePaths, bool uploadchanges, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 200;
			var filesToUnlock = new Queue<FileWithMetaData>();
			var syncGuardList = new DisposableList<ScopeGuard>();
			for (int i = filePaths.Count - 1; i >= 0; i--)
			{
				string filePath = filePaths[i];
				var syncGuard = SetFileAsSyncingScoped(filePath, SyncStatus.Unlocking);
				if (syncGuard == null)
				{
					filePaths.RemoveAt(i);
					continue;
				}

				syncGuardList.Add(syncGuard);

				FileWithMetaData unlockThisFile = FindFileInProjectByName(_localCache, filePath);
				if (unlockThisFile != null)
				{
					if (uploadchanges)
					{
						// Block unlock from removing status Unlocking from the file.
						m_versionedUploadQueue.TryAdd(filePath, 0x01);
					}

					filesToUnlock.Enqueue(unlockThisFile);
					sa?.Invoke(StatusEventType.Locked, 200, filePath);
				}
			}

			// This task is only here to be cancellable. The structure is not reentrant, so only use this structure through the th task!
			var unlockFiles = Task.Run(() =>
			{
				// This responsecode belongs to the task and does not reach the caller's out value.
				int responsecode = 0;
				using (syncGuardList) // Dispose when task either exits or is cancelled.
				{
					var unlockBatch = new List<FileWithMetaData>();
					while (filesToUnlock.Count > 0)
					{
						FileWithMetaData unlockThisFile = filesToUnlock.Dequeue();
						string fullpathToFile = CldApi.GetFullPathInsideProjectLocalRootPath(unlockThisFile, ProjectLocalRootPath);

						try
						{
							// Files empty on both sides are deleted rather than unlocked, like in
							// UnLockFile.
							if (getContentSize(fullpathToFile) == 0 && unlockThisFile.metadata.contentSize == 0)
							{
								DeleteFile(unlockThisFile, sa, out responsecode);
							}
							else
							{
								if (uploadchanges)
								{
									// Block unlock from removing status Unlocking from the file.
									// Safe to call multiple times.
									using (new ScopeGuard(() =>
									       {
										       m_versionedUploadQueue.TryRemove(fullpathToFile, out _);
									       }))
									{
										unlockThisFile = UploadFileVersioned(fullpathToFile, sa, signalR, out responsecode);
									}

									// Assuming that UploadFileVersioned() will raise an event that changes the state.
									// But in case it is not triggered, let's do it ourselves
									if (GetSyncStatus(fullpathToFile) != SyncStatus.Unlocking)
									{
										UpdateSyncStatus(fullpathToFile, SyncStatus.Unlocking);
										sa?.Invoke(StatusEventType.Upload, responsecode, fullpathToFile);
									}
								}

								unlockBatch.Add(unlockThisFile);
							}
						}
						catch
						{
							//ignore if delete or upload failed
						}

						if (unlockBatch.Count != 0)
						{
							// Batches are sent at 100 files or when the queue is empty; a failed
							// batch stops the worker.
							if (unlockBatch.Count >= 100 || filesToUnlock.Count == 0)
							{
								if (!UnlockBunchOfFiles(unlockBatch, out responsecode, sa))
								{
									break;
								}

								unlockBatch.Clear();
							}
						}
					}
				}

				// Reports Unlocked for every claimed path with the last response code, whatever
				// happened to each file.
				foreach (var file in filePaths)
				{
					sa?.Invoke(StatusEventType.Unlocked, responsecode, file);
				}

				SaveLocalCache(true);
			});

			lock (m_UnlockFileTasksRunning)
			{
				m_UnlockFileTasksRunning.Add(unlockFiles);
			}

			responsecode = 200;
		}

		/// <summary>
		/// Waits for any running sync, then starts one UnlockFiles task per file the cache shows
		/// locked by the current user, uploading changes first.
		/// </summary>
		public void UnlockAllFilesLockedByMe(StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 0;

			ValroLor.Logger.Info("UnlockAllFilesLockedByMe ------------------");
			while (Dowork_is_syncing)
			{
				Thread.Sleep(100);
			}

			foreach (var fullPathToFile in _localCache.Clone().files
				         .Where(localCachedFile => localCachedFile.lockedBy == CurrentLoggedInUserId)
				         .Select(localCachedFile =>
					         CldApi.GetFullPathInsideProjectLocalRootPath(localCachedFile, ProjectLocalRootPath)))
			{
				UnlockFiles(new List<string> { fullPathToFile }, true, sa, signalR, out responsecode);
			}
		}

		/// <summary>
		/// Throws 404 for files missing from the listing; files the current user holds locked and
		/// files not newer in the cloud are not downloaded and return 304.
		/// </summary>
		public void DownloadFileIfCloudIsNewer(string fullPathToFile, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 0;
			FileWithMetaData localCachedFile = FindFileInProjectByName(_localCache, fullPathToFile);
			FileWithMetaData remoteFile = FindFileInProjectByName(_remoteProject, fullPathToFile);

			if (remoteFile == null)
			{
				responsecode = 404;
				throw new Exception(
					"Trying to download a file that doesn't exist in project");
			}

			if (localCachedFile?.lockedBy != CurrentLoggedInUserId &&
			    IsCloudFileNewer(remoteFile, localCachedFile))
			{
				try
				{
					using (var syncGuard = SetFileAsSyncingScoped(fullPathToFile, SyncStatus.Downloading) ??
					              throw new SynchronizationException(fullPathToFile, SyncStatus.Downloading))
					{
						DownloadFile(fullPathToFile, remoteFile, localCachedFile, signalR, out responsecode);
					}
				}
				finally
				{
					sa?.Invoke(StatusEventType.Download, responsecode, fullPathToFile);
				}
			}
			else
			{
				responsecode = 304;
			}
		}

		/// <summary>
		/// Returns an empty list on any failure, which makes LockFilesVersioned stop.
		/// </summary>
		private List<FileWithMetaData> CreateEmptyFiles(List<string> filesToCreate, out int responsecode)
		{
			responsecode = 0;
			try
			{
				List<FileWithMetaData> newCachedFiles = _dataApi.CreateEmptyFiles(filesToCreate, ProjectLocalRootPath, out responsecode);
				foreach (var file in newCachedFiles)
				{
					_localCache.UpdateCache(file);
				}

				SaveLocalCache(true);
				return newCachedFiles;
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(CreateEmptyFiles), e, responsecode);
				return new List<FileWithMetaData>();
			}
		}

		/// <summary>
		/// Rethrows failures; on 409 it first tries to put the file back into the tag.
		/// </summary>
		public FileWithMetaData CreateEmptyFile(string fileToCreate, out int responsecode)
		{
			responsecode = 0;
			try
			{
				FileWithMetaData newCachedFile = _dataApi.CreateEmptyFiles(new List<string>() { fileToCreate }, ProjectLocalRootPath, out responsecode).First();
				_localCache.UpdateCache(newCachedFile);
				SaveLocalCache(true);
				return newCachedFile;
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(CreateEmptyFile), e, responsecode);
				if (responsecode == 409)
				{
					//try to tag file again if it was untagged
					TagFileIfUntagged(fileToCreate, out _);
				}
				throw;
			}
		}

		/// <summary>
		/// Only paths not yet in the cache are uploaded.
		/// </summary>
		public List<string> UploadNewFiles(List<string> filePaths, out int responsecode, StatusAction sa, ProgressAction pa, SignalRConnection signalR)
		{
			var filesToAdd = filePaths.Where(filePath => FindFileInProjectByName(_localCache, filePath) == null).ToList();

			return UploadMultipleFiles(filesToAdd, out responsecode, sa, pa, signalR);
		}

		/// <summary>
		/// Removes ignored paths from the caller's list, claims each remaining path and drops busy
		/// ones, then uploads in batches of the configured thread count; the result lists the files
		/// the batches uploaded.
		/// </summary>
		public List<string> UploadMultipleFiles(List<string> filesToUpload, out int responsecode, StatusAction sa, ProgressAction pa, SignalRConnection signalR)
		{
			responsecode = 200;
			List<string> fileList = new List<string>();
			int desiredBatchSize = Properties.Settings.Default.uploadThreads;
			var filesBatch = new List<string>();
			int numberFilesBatch = 0;
			long bytesLargestFileUploaded = 0;

			for (int i = filesToUpload.Count - 1; i >= 0; i--)
			{
				if (IsIgnoredFile(filesToUpload[i]))
				{
					ValroLor.Logger.Warn($"UploadMultipleFiles: Attempt to upload file matching ignore filters: {filesToUpload[i]}");
					filesToUpload.RemoveAt(i);
				}
			}

			// ensure progress bar is deleted
			using (new ScopeGuard(() =>
			       {
				       pa?.Invoke(ProgressEventType.DeleteProgressBar, 0, "");
			       }))
			{
				// Lock the files from being modified
				using (var syncGuardList = new DisposableList<ScopeGuard>())
				{
					for (int i = filesToUpload.Count - 1; i >= 0; i--)
					{
						var syncGuard = SetFileAsSyncingScoped(filesToUpload[i], SyncStatus.WaitingUpload);
						if (syncGuard != null)
						{
							syncGuardList.Add(syncGuard);
						}
						else
						{
							filesToUpload.RemoveAt(i);
						}
					}

					for (int i = 0; i < filesToUpload.Count; i++)
					{
						string filePath = filesToUpload[i];
						var fileInfo = new FileInfo(filePath);
						numberFilesBatch++;

						// Progress is only reported when a file is larger than any earlier one in
						// the current batch, which limits the number of callbacks.
						if (fileInfo.Length > bytesLargestFileUploaded)
						{
							bytesLargestFileUploaded = fileInfo.Length;
							pa?.Invoke(ProgressEventType.Upload, numberFilesBatch / (double)filesToUpload.Count(), Path.GetFileName(filePath));
						}

						filesBatch.Add(filePath);
						if (filesBatch.Count >= desiredBatchSize || i == filesToUpload.Count - 1)
						{
							List<FileWithMetaData> localCachedFiles = UploadBatchOfFiles(filesBatch, sa, signalR, out responsecode);
							foreach (var file in localCachedFiles)
							{
								_localCache.UpdateCache(file);
							}

							fileList.AddRange(localCachedFiles.Select(fileSucceeded =>
								CldApi.GetFullPathInsideProjectLocalRootPath(fileSucceeded, ProjectLocalRootPath)));
							bytesLargestFileUploaded = 0;
							filesBatch.Clear();
						}
					}
				}
			}

			foreach (var file in filesToUpload)
			{
				sa?.Invoke(StatusEventType.Upload, 200, file);
			}

			SaveLocalCache(true);
			return fileList;
		}

		/// <summary>
		/// Runs every upload in parallel and keeps only non-null results; when none succeeded, the
		/// first path's code is returned. UploadFileUnversioned returns null for files locked by
		/// the current user, so those also count as failed.
		/// </summary>
		private List<FileWithMetaData> UploadBatchOfFiles(List<string> paths, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			FileWithMetaData[] filesAdded = new FileWithMetaData[paths.Count];
			Task[] tasks = new Task[paths.Count];
			int[] responsecodes = new int[paths.Count];
			responsecode = 200;

			for (int i = paths.Count - 1; i >= 0; i--)
			{
				var index = i;
				tasks[i] = Task.Run(() =>
				{
					return filesAdded[index] = UploadFileUnversioned(paths[index], sa, signalR, out responsecodes[index]);
				});
			}

			try
			{
				Task.WaitAll(tasks);
			}
			catch (AggregateException)
			{
				// failed uploads are reported below
			}

			var validFiles = filesAdded.ToList();
			for (int i = paths.Count - 1; i >= 0; i--)
			{
				if (validFiles[i] == null)
				{
					Telemetry.TrackException(nameof(UploadMultipleFiles), tasks[i].Exception, responsecodes[i]);
					validFiles.RemoveAt(i);
				}
			}

			if (validFiles.Count >= 1)
			{
				responsecode = 200;
			}
			else
			{
				responsecode = responsecodes[0];
			}
			return validFiles;
		}

		/// <summary>
		/// Finds project files whose top folder equals the tag name but which are missing from the
		/// tagged partition, and tags them in chunks of 100; filesTagged counts them.
		/// </summary>
		public void syncutility_tagFileWithMissingPartition(out int responsecode, out int filesTagged)
		{
			//used for repair
			filesTagged = 0;
			responsecode = 0;
			var Files = new List<string>();

			Project projectTagged = _dataApi.GetProjectFiles(_dataApi.ProjectId, out responsecode);
			Project taggedPartition = _dataApi.GetProjectFilesPartitionTagged(_dataApi.ProjectId, _dataApi.TagId,
				out responsecode);

			foreach (var fileInProject in projectTagged.files)
			{
				//skip if not parimg folder.  Only local partition folder is synced with GW
				string projectFolderName = _tagName;

				string relPath = fileInProject.metadata.path.Replace("/", "\\");
				if (relPath.Contains("\\"))
				{
					relPath = relPath.Substring(0, relPath.IndexOf("\\"));
				}

				if (string.Equals(relPath, projectFolderName, StringComparison.CurrentCultureIgnoreCase) &&
				    FindFileInProjectById(taggedPartition, fileInProject.metadata.id) == null)
				{
					Files.Add(fileInProject.metadata.id);
					filesTagged++;
				}

				if (Files.Count == 100)
				{
					_dataApi.TagProjectFiles(_dataApi.TagId, Files, out responsecode);
					Files.Clear();
				}
			}

			if (Files.Count > 0)
			{
				_dataApi.TagProjectFiles(_dataApi.TagId, Files, out responsecode);
				Files.Clear();
			}
		}

		/// <summary>
		/// Compresses the file and then truncates the compressed copy to 90% of its length before
		/// uploading it, for example a 1000-byte .gz file is cut to 900 bytes, so the uploaded
		/// archive is incomplete.
		/// </summary>
		public FileWithMetaData syncUtility_UploadCorruptGZipFile(string path, string fileId, out int responsecode)
		{
			//used for repair

			string gzipfilepath = CldApi.GetPathToGZipFile(path);

			string dir = Path.GetDirectoryName(gzipfilepath);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}

			using (FileStream destinationf = new FileStream(gzipfilepath, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				using (FileStream sourcef = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					CldApi.CompressFile(sourcef, destinationf);
					var size = destinationf.Length;
					destinationf.SetLength((long)(size * 0.9));
				}
			}

			FileWithMetaData fileMetaData = _dataApi.syncUtility_UploadAlreadyZippedFile(path, gzipfilepath, fileId, out responsecode);
			if (fileMetaData != null)
			{
				//will be updated again in SyncFiles
				_localCache.UpdateCache(fileMetaData);
			}

			return fileMetaData;
		}

		/// <summary>
		/// Ignored target names throw; both paths are claimed for the whole rename, and the file
		/// has to be in the cache.
		/// </summary>
		public void RenameFile(string originalFileName, string newFileName, StatusAction sa, out int responsecode)
		{
			if (IsIgnoredFile(newFileName))
			{
				ValroLor.Logger.Warn($"RenameFile: Attempt to rename a file to a name matching ignore filters: {originalFileName} -> {newFileName}");
				throw new Exception($"RenameFile: Trying to rename a file to an illegal name ({newFileName})");
			}

			using (var syncGuard = SetFileAsRenamingScoped(originalFileName, newFileName) ??
			              throw new SynchronizationException(originalFileName, SyncStatus.Renaming))
			{
				// Lock the files from being modified
				FileWithMetaData fileToRename = FindFileInProjectByName(_localCache, originalFileName);
				if (fileToRename == null)
				{
					throw new Exception($"RenameFile: Trying to rename a file ({originalFileName}) that is not in the project");
				}

				RenameFile(fileToRename, newFileName, sa, out responsecode);
			}
		}

		/// <summary>
		/// The source is claimed first, and the target only when it differs ignoring case; if the
		/// target claim fails, the source claim is released so nothing stays half claimed.
		/// </summary>
		private bool SetFileAsRenaming(string fileFrom, string fileTo)
		{
			if (!SetFileAsSyncing(fileFrom, SyncStatus.Renaming))
			{
				return false;
			}

			// The files are equal - Nothing to do
			if (string.Equals(fileFrom, fileTo, StringComparison.CurrentCultureIgnoreCase))
			{
				return true;
			}

			if (!SetFileAsSyncing(fileTo, SyncStatus.Renaming))
			{
				// Remove the first lock from above.
				RemoveFileFromSyncing(fileFrom);
				return false;
			}

			return true;
		}

		public void RemoveFileFromRenaming(string fileFrom, string fileTo)
		{
			RemoveFileFromSyncing(fileFrom);

			// The files are equal - Nothing more to do.
			if (string.Equals(fileFrom, fileTo, StringComparison.CurrentCultureIgnoreCase))
			{
				return;
			}

			RemoveFileFromSyncing(fileTo);
		}

		/// <summary>
		/// Joins source and target with ';', quoting a path that contains ';'; for example
		/// "C:\\a;b.txt" and "C:\\c.txt" become "\"C:\\a;b.txt\";C:\\c.txt".
		/// </summary>
		public static string CreateRenameStatusMsg(string renameFrom, string renameTo)
		{
			//slash free nessesary to compare msg with edge unc path. msg path format is allways happen backslashe'ish
			renameFrom = renameFrom.Replace("/", "\\");
			if (renameFrom.Contains(";"))
			{
				renameFrom = "\"" + renameFrom + "\"";
			}

			renameTo = renameTo.Replace("/", "\\");
			if (renameTo.Contains(";"))
			{
				renameTo = "\"" + renameTo + "\"";
			}

			return renameFrom + ";" + renameTo;
		}

		/// <summary>
		/// Splits at the first ';' outside quotes and strips every quote; for example "\"x;y\";z"
		/// gives ("x;y", "z"), and text without an unquoted ';' comes back whole with an empty
		/// target.
		/// </summary>
		public static (string, string) ExtractRenameStatusMsg(string responseid)
		{
			bool inapostrophe = false;
			char[] array = responseid.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				switch (array[i])
				{
					case '"':
						inapostrophe = !inapostrophe;
						break;

					case ';':
						if (!inapostrophe)
						{
							string renameFrom = string.Concat(responseid.Substring(0, i).Where(c => c != '"'));
							string renameTo = string.Concat(responseid.Substring(i + 1).Where(c => c != '"'));
							return (renameFrom, renameTo);
						}
						break;
				}
			}

			return (responseid, "");
		}

		/// <summary>
		/// The Rename status is sent for every requested file with the batch code, including files
		/// not in the returned list; an exception returns an empty list.
		/// </summary>
		public List<FileWithMetaData> RenameBunchOfFiles(List<(FileWithMetaData, string)> filesToRename, StatusAction sa, out int responsecode)
		{
			responsecode = 0;
			try
			{
				List<FileWithMetaData> renameBatchSuccess = _dataApi.RenameFiles(filesToRename, ProjectLocalRootPath, out responsecode);
				foreach (var file in renameBatchSuccess)
				{
					//save to local cache is automatic only for this function, because the function is used internally
					_localCache.UpdateCache(file);
				}

				//Responceid = encode string in with a ";':,./ are not allowed.
				foreach ((FileWithMetaData fileProject, string newFileName) in filesToRename)
				{
					string msg = CldTag.CreateRenameStatusMsg(
						CldApi.GetFullPathInsideProjectLocalRootPath(fileProject, ProjectLocalRootPath), newFileName);
					sa?.Invoke(StatusEventType.Rename, responsecode, msg);
				}

				SaveLocalCache(true);

				return renameBatchSuccess;
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(RenameBunchOfFiles), e, responsecode);
				return new List<FileWithMetaData>();
			}
		}

		/// <summary>
		/// All or nothing: every new name has to pass the ignore filter, every file has to be
		/// claimed, locked by the current user, and its new name free. The first failure stops the
		/// checks, the counts no longer match, and nothing is renamed; otherwise renames go out in
		/// chunks of 100.
		/// </summary>
		public List<FileWithMetaData> RenameFiles(List<(string originalFilePath, string newFileName)> filesToRename,
			StatusAction sa, out int responsecode)
		{
			responsecode = 400;
			var renamedFiles = new List<FileWithMetaData>();
			var filesToBatch = new List<(FileWithMetaData, string)>();
			var renameFilesRenamedOk = new List<(FileWithMetaData, string)>();

			// Check all existing files
			foreach (var (originalFilePath, newFileName) in filesToRename)
			{
				if (IsIgnoredFile(newFileName))
				{
					ValroLor.Logger.Warn($"RenameFiles: Attempt to rename a file to a name matching ignore filters: {originalFilePath} -> {newFileName}");
					// Batch not ok. Original version is already set, so just return.
					return renamedFiles;
				}
			}

			using (var listGuard = new DisposableList<ScopeGuard>())
			{
				// Lock the files from being modified
				foreach (var (originalFilePath, newFileName) in filesToRename)
				{
					var syncGuard = SetFileAsRenamingScoped(originalFilePath, newFileName);
					if (syncGuard == null)
					{
						break;
					}

					listGuard.Add(syncGuard);

					FileWithMetaData fileToRename = FindFileInProjectByName(_localCache, originalFilePath);

					FileWithMetaData fileToCheckIfAlreadyExist =
						FindFileInProjectByName(_localCache, newFileName);
					bool fileToCheckIfAlreadyExistHasSameName = (fileToCheckIfAlreadyExist != null) &&
					                                            (fileToCheckIfAlreadyExist.metadata.id !=
					                                             fileToRename?.metadata.id);

					// File must be locked by current user, must exist, and new filename must not already exit
					if ((fileToRename == null || fileToRename.lockedBy != CurrentLoggedInUserId) || fileToCheckIfAlreadyExistHasSameName)
					{
						break;
					}

					filesToBatch.Add((fileToRename, newFileName));
				}

				// Batch the files.
				if ((filesToRename.Count() == filesToBatch.Count()) && (filesToBatch.Count > 0))
				{
					for (int i = 0; i < filesToBatch.Count(); i++)
					{
						renameFilesRenamedOk.Add(filesToBatch[i]);
						if (renameFilesRenamedOk.Count > 0)
						{
							if ((renameFilesRenamedOk.Count() == 100) || ((i == (filesToBatch.Count() - 1))))
							{
								var renamedBatch = RenameBunchOfFiles(renameFilesRenamedOk, sa, out responsecode);
								if (renamedBatch.Count == 0)
								{
									break;
								}

								renamedFiles.AddRange(renamedBatch);
								renameFilesRenamedOk.Clear();
							}
						}
					}
				}
			}

			return renamedFiles;
		}

		/// <summary>
		/// The file has to be locked by the current user, and the new name cannot belong to a
		/// different cached file.
		/// </summary>
		public void RenameFile(FileWithMetaData fileToRename, string newFileName, StatusAction sa,
			out int responsecode)
		{
			responsecode = 400;
			if (fileToRename?.lockedBy != CurrentLoggedInUserId)
			{
				throw new Exception("File is not locked");
			}

			FileWithMetaData fileToCheckIfAlreadyExist = FindFileInProjectByName(_localCache, newFileName);

			if (fileToCheckIfAlreadyExist != null && fileToCheckIfAlreadyExist.metadata.id != fileToRename.metadata.id)
			{
				throw new Exception("File with new name already exists");
			}

			try
			{
				FileWithMetaData renamedFileProject =
					_dataApi.RenameFile(fileToRename, newFileName, ProjectLocalRootPath, out responsecode);
				//save to local cache is automatic only for this function, because the function is used internally
				_localCache.UpdateCache(renamedFileProject);

				//Responceid = encode string in with a ";':,./ are not allowed.
				string msg = CldTag.CreateRenameStatusMsg(
					CldApi.GetFullPathInsideProjectLocalRootPath(fileToRename, ProjectLocalRootPath), newFileName);
				sa?.Invoke(StatusEventType.Rename, responsecode, msg);
				SaveLocalCache(true);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(nameof(RenameFile), e, responsecode);
				throw;
			}
		}

		/// <summary>
		/// Holds the path claimed while deleting; a file unknown to the cache is only removed from
		/// disk and reports 200.
		/// </summary>
		public void DeleteFile(string filePath, StatusAction sa, out int responsecode)
		{
			using (var syncGuard = SetFileAsSyncingScoped(filePath, SyncStatus.Deleting) ??
			              throw new SynchronizationException(filePath, SyncStatus.Deleting))
			{
				// Lock the files from being modified
				FileWithMetaData deleteThisFile = FindFileInProjectByName(_localCache, filePath);
				if (deleteThisFile != null)
				{
					DeleteFile(deleteThisFile, sa, out responsecode);
				}
				else
				{
					if (File.Exists(filePath))
						File.Delete(filePath);
					responsecode = 200;
				}
			}
		}

		/// <summary>
		/// The server delete runs first, so if it throws, the cache entry stays.
		/// </summary>
		public void DeleteFile(FileWithMetaData deleteThisFile, StatusAction sa, out int responsecode)
		{
			responsecode = 0;
			try
			{
				_dataApi.DeleteFile(deleteThisFile, ProjectLocalRootPath, out responsecode);
			}
			catch (Exception e)
			{
				//just informational
				Telemetry.TrackException(nameof(DeleteFile), e, responsecode);
				throw;
			}

			_localCache.RemoveFromCache(deleteThisFile.metadata.id);
			SaveLocalCache(true);
			sa?.Invoke(StatusEventType.Deleted, 200,
				CldApi.GetFullPathInsideProjectLocalRootPath(deleteThisFile, ProjectLocalRootPath));
		}

		public void DeleteFileFromLocalCache(FileWithMetaData deleteThisFile)
		{
			_localCache.RemoveFromCache(deleteThisFile.metadata.id);
			SaveLocalCache(true);
		}

		/// <summary>
		/// Resumes watching and sets Dowork; ExitworkInBackroundThread is not reset here.
		/// </summary>
		public void StartSyncDir()
		{
			DirWatcher?.StartWatching();
			Dowork = true;
		}

		public void StopSyncDir()
		{
			ExitworkInBackroundThread = true;
			Dowork = false;

			DirWatcher?.StopWatching();
		}

		/// <summary>
		/// Stops background work, waits for a running sync, runs the upload queue if anything is
		/// claimed, and sleeps once if claims remain; it returns the number of paths still claimed
		/// so a caller can repeat until 0.
		/// </summary>
		public int WaitForAllTasks(StatusAction sa, SignalRConnection signalR, TimeSpan sleepTime, out int responsecode)
		{
			int allTaskCountStart = 0;

			ExitworkInBackroundThread = true;

			responsecode = 200;

			while (Dowork_is_syncing)
			{
				Thread.Sleep(100);
			}

			if (FilesInSync.Count > 0)
			{
				UploadFiles(sa, signalR);
			}

			RemoveFinishedUnlockTasks();

			if (FilesInSync.Count > 0)
			{
				Thread.Sleep(sleepTime);
			}


			allTaskCountStart += FilesInSync.Count;
			return allTaskCountStart;
		}

		public void SetUserDetails(UserDetails userDetails)
		{
			_userDetails = userDetails;
		}


		/// <summary>
		/// Picks every remote file under the given folders and claims them all or returns false; it
		/// then locks them remotely in chunks of 100, deletes each one, and removes the local
		/// folders. A failing step returns false, and a folder that cannot be removed sets 409.
		/// </summary>
		public bool DeleteFolders(List<string> foldersToDelete, StatusAction sa, SignalRConnection signalR, out int responsecode)
		{
			responsecode = 0;
			var filesWithLocalPath = _remoteProject.Clone().files
				.Where(file => foldersToDelete.Any(folder => GetFullPathInsideProjectLocalRootPath(file).IsInSubdirectoryOf(folder)))
				.ToList();

			using (var listGuard = new DisposableList<ScopeGuard>())
			{
				var filesToDelete = filesWithLocalPath;

				// Lock the files from being modified
				for (int i = filesWithLocalPath.Count - 1; i >= 0; i--)
				{
					var fullPathToFile = GetFullPathInsideProjectLocalRootPath(filesWithLocalPath[i]);
					var syncGuard = SetFileAsSyncingScoped(fullPathToFile, SyncStatus.Deleting);
					if (syncGuard == null)
					{
						return false;
					}

					listGuard.Add(syncGuard);
				}

				// First: Lock the files remote.
				try
				{
					foreach (var batch in filesToDelete.ChunkBy(100).Select(batch => batch.ToList()))
					{
						LockFilesUnversioned(batch, out responsecode);
					}
				}
				catch (Exception e)
				{
					ValroLor.Logger.Error(e);
					return false;
				}

				// Delete the files.
				try
				{
					foreach (var file in filesToDelete)
					{
						DeleteFile(file, sa, out responsecode);
					}
				}
				catch (Exception e)
				{
					ValroLor.Logger.Error(e);
					return false;
				}

				// Remove local folders.
				try
				{
					foreach (var folder in foldersToDelete)
					{
						var dirInfoFolder = new DirectoryInfo(folder);
						if (dirInfoFolder.Exists)
						{
							dirInfoFolder.Delete(true);
						}
					}
				}
				catch (Exception e)
				{
					ValroLor.Logger.Error(e);

					// Means "Can't remove folder (badly)"
					responsecode = 409;
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Reloads the model from disk first so the answer includes folders added by others.
		/// </summary>
		public bool IsIncludeFolderInModel(string includeFolderToCheck, StatusAction sa, SignalRConnection signalR)
		{
			if (DirectoryModel == null)
			{
				throw new Exception("No directory model to check");
			}

			ReloadDirectoryModel(sa, signalR);

			return DirectoryModel.GetIncDir(includeFolderToCheck, false) != null;
		}

		private void DisposeStream(ref FileStream stream)
		{
			try
			{
				stream?.Dispose();
			}
			catch
			{
				// no exception handling of disposal
			}

			stream = null;
		}

		/// <summary>
		/// The cache is saved before its stream is disposed, then both stores, queues, claims,
		/// paths and ids are cleared, so the project has to be set up again before the next sync.
		/// </summary>
		public void CloseProject()
		{
			SaveLocalCache(true);

			DisposeStream(ref _localCacheStream);

			_localCache.Reset();
			EtagForProjectFiles = null;
			_remoteProject.Reset();
			_lastRemoteProjectTimestamp = default;

			DisposeDirectoryWatcher();
			DirectoryModel = null;

			FilesInSync.Clear();
			m_downloadQueue.Clear();
			m_versionedUploadQueue.Clear();
			m_unversionedUploadQueue.Clear();
			FileSyncStatus.Clear();
			ClearPathTooLongExceptions();
			ClearDownSyncFileExceptions();

			ProjectLocalRootPath = null;
			ProjectPartitionRootPath = null;

			_tagName = null;
			_dataApi.SetTagId(null);
			_dataApi.SetProjectId(null);
		}

		/// <summary>
		/// True if dialog was clicked OK, false if it was cancelled.
		/// </summary>
		public bool StartDirectoryModelUi(
			IncludeFolderFormType includeFolderFormType,
			string header,
			string userId,
			List<User> usersInProject,
			StatusAction sa, ProgressAction pa,
			HelpAction ha,
			SignalRConnection signalR)
		{
			// Sync stops while the dialog is open, and the guard starts it again however the
			// dialog ends.
			StopSyncDir();

			using (new ScopeGuard(() => { StartSyncDir(); }))
			{
				// User folders always get a fresh one-folder model instead of the one stored on
				// disk.
				var dirModel = TagCategory == TagCategory.UserDir ? MakeDirectoryModelForUserDir() : ReloadDirectoryModel(sa, signalR);
				if (includeFolderFormType == IncludeFolderFormType.ImportFiles)
				{
					using (IncludeFolderForm importForm = new IncludeFolderForm(dirModel, IncludeFolderFullPathToFileName,
						       header, sa, pa, ha, signalR, this))
					{
						return importForm.ShowDialog() == DialogResult.OK;
					}
				}

				using (IncludeFolderForm includeFolderForm = new IncludeFolderForm(dirModel,
					       IncludeFolderFullPathToFileName,
					       userId,
					       usersInProject,
					       sa,
					       ha,
					       signalR,
					       this))
				{
					if (includeFolderForm.ShowDialog() != DialogResult.OK)
					{
						return false;
					}

					ReloadDirectoryModel(sa, signalR);

					return true;
				}
			}
		}

		/// <summary>
		/// Marks the import on the server and copies the import fields the server returns into the
		/// cache; the cache is not saved here.
		/// </summary>
		public void MarkAsImported(string fileId, string importedIntoFileId, out int responsecode)
		{
			var updatedFile = _dataApi.MarkAsImported(fileId, importedIntoFileId, out responsecode);
			_localCache.UpdateImportedByInfo(
				updatedFile.metadata.id,
				updatedFile.importedToFileId,
				updatedFile.importedToFileName,
				updatedFile.importedBy,
				updatedFile.importedByDisplayName,
				updatedFile.importedByPrincipalName,
				updatedFile.importedAtTimestamp,
				updatedFile.importedAtLastChangedTimestamp);
		}
	}
}
