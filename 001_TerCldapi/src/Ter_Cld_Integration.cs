using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TerCldapi.ApiModels;
using TerCldapi.UI;
using ValroLor;
using TerProAdmModule;
using TerProAdmModule.ApiModels;
using TerProAdmModule.Exceptions;
using TerProAdmModule.Utils;

using Project = TerProAdmModule.ApiModels.Project;
using Tenant = TerProAdmModule.ApiModels.Tenant;
using UserDetails = TerProAdmModule.ApiModels.UserDetails;

namespace TerCldapi
{
	/// <summary>
	/// Contains static classes, for various cloud interaction methods
	/// </summary>
	public static class Cld_Integration
	{
		/// <summary>
		/// Single shared worker behind every member of this facade. It is created once in the
		/// static constructor and never reassigned.
		/// </summary>
		private static readonly Cld_WorkerClass _worker;
		/// <summary>
		/// Reads the worker's ProjectsWorker on every access, so it always reflects whatever
		/// instance the worker currently holds.
		/// </summary>
		private static ProAdmWorkerClass _projectsWorker => _worker.ProjectsWorker;

		/// <summary>
		/// Runs once, on first use of any member of this class. If the worker constructor throws,
		/// the type stays unusable for the rest of the AppDomain, and every later call fails with
		/// TypeInitializationException.
		/// </summary>
		static Cld_Integration()
		{
			// The data API base URL is read here, at first use. Changing TerSettings.DataApiUrl
			// afterwards does not affect the already created worker.
			_worker = new Cld_WorkerClass(TerSettings.DataApiUrl);
			Logger.Info("Initialized TerCldapi version " + Assembly.GetExecutingAssembly().GetName().Version);

			// Background tasks are stopped on process exit so they do not keep working while the
			// process tears down. ProcessExit handlers get only limited time, so the stop has to
			// be quick.
			AppDomain.CurrentDomain.ProcessExit += (s, e) =>
			{
				_worker.StopBackgroundTasks();
			};
		}

		/// <summary>
		/// Returns the same instance this facade uses, so any state changed through it is seen by
		/// all static methods here.
		/// </summary>
		public static Cld_WorkerClass GetWorker()
		{
			return _worker;
		}

		/// <summary>
		/// Set or replace synchronous callback delegate to handle progress percentage and title notification during file transfers.
		/// When first sent to module provide the event type (ProgressEventType)
		/// Progress value only relevant for ProgressEventType.PercentageStart and ProgressEventType.PercentageUpdate and Valid values are 0-100
		/// Title is only relevant for ProgressEventType.PercentageStart and ProgressEventType.TextStart. It's free text that will be shown in the UI.
		/// Types: TextStart, TextUpdate, TextClose, PercentageStart, PercentageUpdate, PercentageClose. Start types need the keep open flag set.
		/// </summary>
		/// <param name="progressCallback">The action to call each time progress is supposed to be displayed</param>
		public static void SetCallbacks(ProgressAction progressCallback)
		{
			// Replaces any previously set callback on the shared worker. Only one progress
			// callback is active at a time.
			_worker.SetCallbacks(progressCallback);
		}

		#region GetFunctions
		/// <summary>
		/// Get a list of all files in project and partition paths
		/// </summary>
		/// <param name="wildCardFilter"></param>
		/// <param name="fileNameList"></param>
		/// <returns></returns>
		public static bool GetProjectFiles(List<string> wildCardFilter, List<string> fileNameList)
		{
			// The response code from the down sync is discarded. Callers only get the boolean
			// result.
			return _worker.DownSyncProjectFiles(out int responsecode, wildCardFilter, fileNameList);
		}

		/// <summary>
		/// Get a list of all files in user directory
		/// </summary>
		/// <param name="wildCardFilter"></param>
		/// <param name="fileNameList"></param>
		/// <returns></returns>
		public static bool GetUserDirectoryFiles(List<string> wildCardFilter, List<string> fileNameList)
		{
			// As with project files, the response code is dropped and only the boolean result is
			// returned.
			return _worker.DownSyncUserDirectoryFiles(out _, wildCardFilter, fileNameList);
		}

		/// <summary>
		/// Get a list of all accessible projects for the current user/tenant
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static List<Project> GetProjectList(out int responsecode)
		{
			return _worker.GetProjectList(out responsecode);
		}

		#endregion GetFunctions

		/// <summary>
		/// Sets the cloud working folders, i.e. where project (partition) and user files are located
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <param name="projectPath">Full path to project partition folder</param>
		/// <param name="partitionId">Id of the partition</param>
		/// <param name="partitionPath">Longname name of the partition</param>
		/// <param name="userDir">Folder name for the user files</param>
		/// <param name="importPath">folder where files that can be imported with the select files from other partitions and fields dialog are stored</param>
		/// <param name="visualizationtoolsImportPath">Temp folder for files that come from Visualization tools</param>
		public static void SetProjectAndPartition(string projectId, string projectPath, string partitionId, string partitionPath, string userDir, string importPath, string visualizationtoolsImportPath)
		{
			Telemetry.SetProject(projectId);
			Telemetry.SetPartition(partitionId);
			// User details are fetched and stored on the worker before any folder is initialized,
			// because the initialization steps below run with the current user already set.
			var userdetail = _projectsWorker.GetUserDetails(out var responsecode); 
			_worker.SetUserDetails(userdetail);
			// Each initialization step writes into the same responsecode variable. No code is
			// checked between steps, and nothing is returned to the caller.
			_worker.InitializeProjectFiles(projectId, projectPath, partitionId, partitionPath, out responsecode);
			// The user directory is placed next to the partition folder, under its parent. For
			// example, a projectPath of C:\Proj\Part gives C:\Proj as the base for userDir.
			_worker.InitializeUserDirFiles(Path.GetDirectoryName(projectPath), userDir, out responsecode);
			_worker.InitializeImportFiles(projectId, projectPath, importPath, out responsecode);
			_worker.InitializeVisualizationToolsFiles(projectId, projectPath, visualizationtoolsImportPath, out responsecode);

		}

		/// <summary>
		/// Sets the cloud working folders, i.e. where project (partition) and user files are located
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <param name="projectPath">Full path to project partition folder</param>
		/// <param name="partitionId">Id of the partition</param>
		/// <param name="partitionPath">Longname name of the partition</param>
		public static void SetOnlyProjectAndPartition(string projectId, string projectPath, string partitionId, string partitionPath)
		{
			Telemetry.SetProject(projectId);
			Telemetry.SetPartition(partitionId);
			// Same user setup as SetProjectAndPartition, but only the project files are
			// initialized. User, import and visualization tool folders are left as they were.
			var userdetail = _projectsWorker.GetUserDetails(out var responsecode);
			_worker.SetUserDetails(userdetail);
			_worker.InitializeProjectFiles(projectId, projectPath, partitionId, partitionPath, out responsecode);
		}
		/// <summary>
		/// Sets the cloud working folders, i.e. where project (partition) and user files are located
		/// </summary>
		/// <param name="tagId">Id of the tag</param>
		/// <param name="path">Full path to project partition folder</param>
		public static void SetUserDirectory(string tagId, string path)
		{
			var userdetail = _projectsWorker.GetUserDetails(out var responsecode);
			_worker.SetUserDetails(userdetail);
			// The path is split into its last segment and its parent. For example, C:\Data\UserDir
			// gives "UserDir" and "C:\Data", and the full path is passed as well.
			_worker.InitializeUserDirFiles(tagId, Path.GetFileName(path), Path.GetDirectoryName(path), path, out _);
		}

		/// <summary>
		/// Creates a lockfile for the file specified by name in the cloud
		/// </summary>
		/// <param name="file"></param>
		/// <param name="responsecode"></param>
		public static void LockFile(string file, out int responsecode)
		{
			_worker.LockFile(file, out responsecode);
		}

		/// <summary>
		/// Removes a lockfile for the specified file in the cloud.
		/// </summary>
		/// <param name="file"></param>
		/// <param name="uploadchanges"></param>
		/// <param name="responsecode"></param>
		public static void UnlockFile(string file, bool uploadchanges, out int responsecode)
		{
			_worker.UnLockFile(file, uploadchanges, out responsecode);
		}

		/// <summary>
		/// Removes a lockfile for the specified file in the cloud.
		/// </summary>
		/// <param name="file"></param>
		/// <param name="responsecode"></param>
		public static void UnlockFileForced(string file, out int responsecode)
		{
			_worker.UnLockFileForced(file, out responsecode);
		}

		/// <summary>
		/// Removes all current file locks by the current user (should be used when exiting application to be well behaved)
		/// </summary>
		/// <param name="responsecode"></param>
		public static void UnlockAllFilesLockedByMe(out int responsecode)
		{
			_worker.UnlockAllFilesLockedByMe(out responsecode);
		}

		//Upload file to cloud
		/// <summary>
		/// Starts an asynchronous upload file operation for the specified filename
		/// </summary>
		/// <param name="file"></param>
		/// <param name="responsecode"></param>
		public static void UploadFile(string file, out int responsecode)
		{
			_worker.UploadFile(file, out responsecode);
		}

		/// <summary>
		/// Starts an asynchronous download file operation for the specified filename
		/// </summary>
		/// <param name="file"></param>
		/// <param name="responsecode"></param>
		public static void DownloadFile(string file, out int responsecode)
		{
			// Only downloads when the cloud copy is newer, so an up-to-date local file is not
			// transferred again.
			_worker.DownloadFileIfCloudIsNewer(file, out responsecode);
		}

		/// <summary>
		/// Mark a file as used in another layer
		/// </summary>
		/// <param name="fileid">Primary id of the current file</param>
		/// <param name="importedIntoFileId">Primary id of the file in layer where the current file is used as import</param>
		/// <param name="responsecode"></param>
		public static void MarkAsImported(string fileid, string importedIntoFileId, out int responsecode)
		{
			_worker.MarkAsImported(fileid, importedIntoFileId, out responsecode);
		}

		/// <summary>
		/// Delete the file specified in file.
		/// Local cached copy is left untouched.
		/// </summary>
		/// <param name="file">The name of the file that should be deleted, including relative path (same as file name parameter for other functions)</param>
		/// <param name="responsecode"></param>
		/// <remarks>responsecode variable is set to 204 (NoContent) if operation was successfull</remarks>
		public static void DeleteFile(string file, out int responsecode)
		{
			_worker.DeleteFile(file, out responsecode);
		}

		/// <summary>
		/// Get the locking status for a specified file
		/// </summary>
		/// <param name="file">The name of the file that should be tested, including relative path (same as file name parameter for other functions)</param>
		/// <param name="lockedby">The persons unique id that has this file locked</param>
		/// <param name="lockedByDisplayName">The persons display name that has this file locked</param>
		/// <param name="lockedByPrincipalName">The persons principal name that has this file locked</param>
		/// <param name="lockTimeStamp">ISO datetime string showing the time-stamp for the lock operation, format like "2019-06-05T14:08:44.9800000Z"</param>
		/// <returns></returns>
		public static LockStatus GetLockStatus(string file, out string lockedby, out string lockedByDisplayName, out string lockedByPrincipalName, out string lockTimeStamp)
		{
			return _worker.GetLockStatus(file, out lockedby, out lockedByDisplayName, out lockedByPrincipalName, out lockTimeStamp);
		}

		/// <summary>
		/// Starts monitoring of the project root directory (i.e. all project partition files) and user directory for remote and local updates that needs to be downloaded or uploaded.
		/// </summary>
		public static void StartSyncDir()
		{
			_worker.StartSyncDir();
		}

		/// <summary>
		/// Stops monitoring of the project root directory (i.e. all project partition files) and user directory for remote and local updates that needs to be downloaded or uploaded.
		/// </summary>
		public static void StopSyncDir()
		{
			_worker.StopSyncDir();
		}

		//Rename file (locally and in the cloud)
		/// <summary>
		/// Rename the file remotely and locally specified
		/// </summary>
		/// <param name="originalFile"></param>
		/// <param name="newName"></param>
		/// <param name="responsecode"></param>
		public static void RenameFile(string originalFile, string newName, out int responsecode)
		{
			_worker.RenameFile(originalFile, newName, out responsecode);
		}

		/// <summary>
		/// Waits for all background tasks to complete.
		/// </summary>
		/// <param name="sleepTime">Time to sleep between checks</param>
		/// <param name="responsecode"></param>
		/// <returns>Number of pending tasks</returns>
		public static int WaitForAllTasks(TimeSpan sleepTime, out int responsecode)
		{
			return _worker.WaitForAllTasks(sleepTime, out responsecode);
		}

		/// <summary>
		/// Tag the specified files with the project and the specified category and name
		/// </summary>
		/// <param name="filesToTag">Name of the files that should be tagged</param>
		/// <param name="projectId">Id of the project</param>
		/// <param name="category">Tag category</param>
		/// <param name="tagName">The name of the tag</param>
		/// <param name="responsecode"></param>
		public static void TagFiles(List<string> filesToTag, string projectId, TagCategory category, string tagName,
			out int responsecode)
		{
			_worker.TagFiles(filesToTag, projectId, category, tagName, out  responsecode);
		}

		/// <summary>
		/// Get the metadata on version and content of the specified partition
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <param name="partitionId">Id of the partition to query</param>
		/// <param name="responsecode"></param>
		/// <returns>PartitionTag, or null if the specified project/partition was not accessible by the user or did not exist</returns>
		public static PartitionTag GetPartitionInfo(string projectId, string partitionId, out int responsecode)
		{
			return _worker.GetPartitionInfo(projectId, partitionId, out responsecode);
		}

		/// <summary>
		/// Get the metadata on version and content of the user directory files
		/// </summary>
		/// <param name="versionMajor">The version to present in user directory (max 20)</param>
		/// <param name="responsecode"></param>
		/// <returns>Tag, or null if the user directory has not been initialized yet</returns>
		public static Tag GetUserDirectoryTagInfo(int versionMajor, out int responsecode)
		{
			return _worker.GetUserDirectoryTagInfo(versionMajor, out responsecode);
		}


		/// <summary>
		/// Create a new tag (if the user has rights to create or if it is the first time and the user team has not been initialized yet)...
		/// </summary>
		/// <param name="versionMajor">The version to present in user directory (max 20)</param>
		/// <param name="responsecode"></param>
		/// <returns>Tag, or null if project partition was not found or user does not have create team privilege for the team</returns>
		public static Tag CreateUserDirectoryTag(int versionMajor, out int responsecode)
		{
			return _worker.CreateUserDirectoryTag(versionMajor, out responsecode);
		}

		/// <summary>
		/// Set the current partition version to the specified version
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <param name="partitionId">Id of the partition</param>
		/// <param name="versionMajor">Version to set</param>
		/// <param name="responsecode"></param>
		public static void SetPartitionVersion(string projectId, string partitionId, int versionMajor, out int responsecode)
		{
			_worker.SetPartitionVersion(projectId, partitionId, versionMajor, out responsecode);
		}

		/// <summary>
		/// Get latest tags for current project partitions
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <param name="responsecode"></param>
		/// <returns>List of PartitionTag for every current partition</returns>
		public static List<PartitionTag> GetProjectPartitionTags(string projectId, out int responsecode)
		{
			return _worker.GetProjectPartitionTags(projectId, out responsecode);
		}

		/// <summary>
		/// Start an always-running overview task that downloads current project, partition and user metadata on a timed schedule.
		/// </summary>
		public static void StartProjectsAndPartitionsTask()
		{
			_worker.StartProjectsAndPartitionsTask();
		}

		/// <summary>
		/// Abort the always-running overview task.
		/// </summary>
		public static void AbortProjectsAndPartitionsTask()
		{
			_worker.AbortProjectsAndPartitionTask();
		}

		//Create new partition tag version
		/// <summary>
		/// Create a new tag (if the user has rights to create or if it is the first project tag and the tenant has not been initalized yet and the user creating is the first in the tennant)...
		/// </summary>
		/// <param name="projectId">Id of the project</param>
		/// <param name="name">The name of the tag</param>
		/// <param name="versionMajor">The </param>
		/// <param name="responsecode"></param>
		/// <returns>PartitionTag, or null if project was not found or user does not have create tag privilege for the project or be the first user (with privilege) in the tenant</returns>
		/// <remarks>Note that public user has no permission to create</remarks>
		public static PartitionTag CreateProjectPartitionTag(string projectId, string name, int versionMajor, out int responsecode)
		{
			// Only versionMajor is set on the metadata. All other fields keep their defaults.
			PartitionMetadata pm = new PartitionMetadata
			{
				versionMajor = versionMajor
			};
			return _worker.CreateProjectPartitionTag(projectId, name, pm, out responsecode);
		}

		/// <summary>
		/// Get a list of all accessible tenants (that have projects...).
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		/// <remarks>Note that this list is probably only interesting for the gemini and onprem users</remarks>
		public static List<Tenant> GetTenants(out int responsecode)
		{
			return _worker.GetTenantList(out responsecode);
		}

		/// <summary>
		/// Get more detailed information about the current tenant (such as subscriptionplan...)
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static Tenant GetTenantInfo(out int responsecode)
		{
			return _worker.GetTenantInfo(out responsecode);
		}

		/// <summary>
		/// Get more detailed information about a project
		/// </summary>
		/// <param name="projectId">Id of the project to get</param>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static Project GetProjectInfo(string projectId, out int responsecode)
		{
			return _projectsWorker.GetProject(projectId, out responsecode);
		}

		/// <summary>
		/// Create a new project, the user will need Create_Project priviliges and depending on settings the creator might need to be TerraTenant.Admin (TenantUserAdministration=false) or TerraTenant.AccessMgmt (TenantUserAdministration=true) in order to create.
		/// </summary>
		/// <param name="name">The new name of the project</param>
		/// <param name="projectNumber">The new project number of the project</param>
		/// <param name="responsecode"></param>
		/// <returns>The Project object for the created project, or null if insufficient privileges or setting did not allow creation</returns>
		public static Project CreateProject(string name, string projectNumber, out int responsecode)
		{
			return _projectsWorker.CreateProject(name, projectNumber, out responsecode);
		}


		/// <summary>
		/// Sets whether the project is started in online, offline or sync mode. (only relevant for app builder shell files)
		/// </summary>
		/// <param name="isStartedInFieldMode"></param>
		public static void SetStartedInFieldMode(bool isStartedInFieldMode)
		{
			_worker.SetStartedInFieldMode(isStartedInFieldMode);
		}

		/// <summary>
		/// Closes the project and stops the sync of files.
		/// </summary>
		public static void CloseProject()
		{
			// Sync monitoring is stopped before the project is closed, so no monitoring acts on a
			// project that is being closed.
			if (_worker != null)
			{
				_worker.StopSyncDir();
				_worker.CloseProject();
			}
		}

		/// <summary>
		/// Set the unique tenant ID for the tenant Terra is accessing.
		/// Used for expired SSO token handling. The user will get promted for login again and then the new login data will replace the existing data if the login was succesfull and
		/// this was the same tenant as for the current login
		/// </summary>
		/// <param name="tenantUniqueId"></param>
		public static void SetTenantUniqueId(string tenantUniqueId)
		{
			_worker.SetTenantUniqueId(tenantUniqueId);
		}

		/// <summary>
		/// Start an upload and return a list of the files by their new name after upload (renames the files like Autocad would do if you try to upload files with the same name...)
		/// </summary>
		/// <param name="filesToUpload">File paths to the files that should be uploaded</param>
		/// <param name="responsecode"></param>
		/// <returns>List of file paths for the files with new name ssigned or files not uploaded..</returns>
		/// <remarks>file paths is used and not only names</remarks>
		/// <remarks>For file with the same name on a higher level the document number will be increased and file number else set to 1</remarks>
		public static List<string> UploadNewFiles(List<string> filesToUpload, out int responsecode)
		{
			return _worker.UploadNewFiles(filesToUpload, out responsecode);
		}

		/// <summary>
		/// Starts the include folder ui
		/// </summary>
		/// <param name="category">The tag category that use the dialog</param>
		/// <param name="header">An optional title for the window</param>
		/// <returns>True when changes to current partition tag was supposed to be uploaded and ready for a new partition version by selecting AddNewRevision checkbox in i.e. PAT, False if changes are not supposed to be uploaded or if user closed the dialog</returns>
		public static bool ShowImportFilesDialog(TagCategory category, string header)
		{
			// The response code from the user lookup is not checked. A failed lookup reaches the
			// dialog as a null user id through the null-conditional below.
			var responsecode = 0;
			var userDetails = _projectsWorker.GetUserDetails(out responsecode);

			// If no user details are returned, null is passed as the user id instead of throwing.
			return _worker.StartDirectoryModelUi(category, IncludeFolderFormType.ImportFiles, header, userDetails?.userUniqueId);
		}

		/// <summary>
		/// Starts the include folder ui
		/// </summary>
		/// <returns>True when changes to current partition tag was supposed to be uploaded and ready for a new partition version by selecting AddNewRevision checkbox in i.e. PAT, False if changes are not supposed to be uploaded or if user closed the dialog</returns>
		public static bool ShowIncludeFolderDialog()
		{
			var responsecode = 0;
			// Same user lookup as the import dialog. A null user id is passed on if details are
			// missing.
			var userDetails = _projectsWorker.GetUserDetails(out responsecode);

			// The category is always Partition and there is no header in this mode.
			return _worker.StartDirectoryModelUi(TagCategory.Partition, IncludeFolderFormType.ManageIncludeFolders, null, userDetails?.userUniqueId);
		}

		/// <summary>
		/// Add include folders to the model
		/// </summary>
		/// <param name="includeFolders">A list of the include folders to be added, folders will be created if they doesn't exist</param>
		/// <remarks>You need to call UploadTag on the current partition in order to save the changes to current partition tag. Or if you open PAT the changes will be uploaded when you save your revision</remarks>
		public static void AddIncludeFoldersToProject(List<string> includeFolders)
		{
			_worker.AddIncludeFoldersToProject(includeFolders);
		}

		/// <summary>
		/// Create lockfiles for the files specified by filenames in the cloud
		/// </summary>
		/// <param name="filesToLock"></param>
		/// <param name="responsecode"></param>
		/// <returns>A list of files that could not be locked</returns>
		public static List<string> LockFiles(List<string> filesToLock, out int responsecode)
		{
			return _worker.LockFiles(filesToLock, out responsecode);
		}

		/// <summary>
		/// Removes a lockfile for the specified files in the cloud.
		/// </summary>
		/// <param name="filesToUnlock"></param>
		/// <param name="uploadchanges"></param>
		/// <param name="responsecode"></param>
		public static void UnlockFiles(List<string> filesToUnlock, bool uploadchanges, out int responsecode)
		{
			_worker.UnlockFiles(filesToUnlock, uploadchanges, out responsecode);
		}

		/// <summary>
		/// Get detailed information of files that is not in sync (upload and download)
		/// </summary>
		/// <returns></returns>
		public static FileSyncStatus GetFileSyncStatus()
		{
			return _worker.GetFileSyncStatus();
		}

		/// <summary>
		/// Add the include folder to this partition, but only if it has not been added before (including user directory, fields, project import and isolated layer)
		/// </summary>
		/// <param name="includeFolder">The name of the folder to add</param>
		/// <remarks>User will be prompted 'Include folder x. Do you want to add this to this layer'? if user accepts a folder will be added and general 
		/// operation will be performed from here (i.e. AddIncludeFolder, Save partition file and mark partition as changed)
		/// </remarks>
		public static void AddIncludeFolderPromptIfNew(string includeFolder)
		{
			_worker.AddIncludeFolderPromptIfNew(includeFolder);
		}

		/// <summary>
		/// Starts the files overview ui from the select files from other partitions and fields feature
		/// </summary>
		/// <param name="filesInCurrentModel">List of filenames in the current model</param>
		/// <param name="resultApplayers">List of applayers show in a drop down menu</param>
		/// <param name="importToThisLayer">Boolean to tell the calling application to import all selcted folders as files into T3D</param>
		/// <returns>List of FilesToImport holding the files that has been selected and should be imported to the current model</returns>
		public static List<FileToImport> ShowFilesOverviewDialog(List<string> filesInCurrentModel, List<string> resultApplayers, out string importToThisLayer)
		{
			return _worker.StartFilesOverviewUi(filesInCurrentModel, resultApplayers, out importToThisLayer);
		}
		/// <summary>
		/// Returns true if the file specified by fileName exists in the project
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns>bool</returns>
		public static bool FileExistsInProject(string fileName)
		{
			return _worker.FileExistsInProject(fileName);
		}
		/// <summary>
		/// Opens a webpage in the users default web browser, for a web Terrav3d Fileview session with all matching files from the project and partition sent as parameters in the query string
		/// </summary>
		/// <param name="fileName">Name of the file to find</param>
		public static void FindFileInWebApp(string fileName)
		{
			_worker.FindFileInWebApp(fileName);
		}
		/// <summary>
		/// Get the full name for the file with the specified primary ID, including version and document/isolated-mode information
		/// </summary>
		/// <param name="fileId">File primary ID</param>
		/// <returns>Full name, i.e. "BKGT (1-2-2, RSLV).dwg"</returns>
		/// <remarks>May be null if file has never been uploaded</remarks>
		public static string GetFileName(string fileId)
		{
			return _worker.GetFileNameFromId(fileId);
		}

		/// <summary>
		/// Get the full name in the project for the file with the specified primary ID, including version and document/isolated-mode information
		/// </summary>
		/// <param name="fileId">File primary ID</param>
		/// <param name="responsecode"></param>
		/// <returns>Full name, i.e. "BKGT (1-2-2, RSLV).dwg"</returns>
		/// <remarks>May be null if file has never been uploaded</remarks>
		public static string GetFileNameInProject(string fileId, out int responsecode)
		{
			return _worker.GetFileNameFromIdInProject(fileId, out responsecode);
		}

		/// <summary>
		/// Get the primary ID for the file with the specified full name
		/// </summary>
		/// <remarks>May be null of file does not exist in remote store</remarks>
		public static string GetFileId(string fileName)
		{
			// The null-conditional only guards a missing file. A found file is expected to carry
			// metadata.
			return _worker.FindFileInRemoteProject(fileName)?.metadata.id;
		}

		/// <summary>
		/// Get the current revision of the file with the specified full name
		/// </summary>
		/// <remarks>May be null if file has never been uploaded</remarks>
		public static ulong? GetFileRevision(string fileName)
		{
			// Looked up in the local cache, not the remote store, so the result reflects the last
			// synced revision.
			var r = _worker.FindFileInLocalCache(fileName)?.metadata.rev;
			// A missing file or missing revision stays null. Otherwise the value is converted to
			// ulong.
			return r.HasValue ? (ulong)r.Value : default(ulong?);
		}

		/// <summary>
		/// Check if there are any exceptions when creating project with the error message path exceeds 260 characters
		/// </summary>
		public static List<string> CheckPathTooLongExceptions()
		{
			return _worker.GetPathTooLongExceptions();
		}

		/// <summary>
		/// Check if there are any exceptions when downsyncing files
		/// </summary>
		public static List<string> CheckDownSyncFileExceptions()
		{
			return _worker.GetDownSyncFileExceptions();
		}

		/// <summary>
		/// Get a project in NVDB (only available if service is up and configured for this customer)
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static NvdbContract GetNvdbProject(out int responsecode)
		{
			return _worker.GetNvdbProject(out responsecode);
		}

		/// <summary>
		/// Get a list of projects in NVDB (only available if service is up and configured for this customer)
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static NvdbContracts GetNvdbProjects(out int responsecode)
		{
			return _worker.GetNvdbProjects(out responsecode);
		}

		/// <summary>
		/// Get a user token for access to NVDB (only available if service is up and configured for this customer)
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static NvdbUserToken GetNvdbUserToken(out int responsecode)
		{
			return _worker.GetNvdbUserToken(out responsecode);
		}

		/// <summary>
		/// Set per partition download filter for user directory, project import (field) and project/partition files
		/// </summary>
		/// <param name="projectFileFilter">List of filenames and wildcards</param>
		/// <param name="userDirFilter">List of filenames and wildcards</param>
		/// <param name="importFileFilter">List of filenames and wildcards</param>
		/// <remarks>If filter is supposed to be removed use null as value, not as being a filter nothing will be downloaded</remarks>

		public static void SetDownloadFilters(List<string> projectFileFilter, List<string> userDirFilter, List<string> importFileFilter)
		{
			_worker.SetDownloadFilters(projectFileFilter, userDirFilter, importFileFilter);
		}

		/// <summary>
		/// Set global ignore filter for files based on windows format filters (i.e. asterix = any string...), non matcing files will not be synced...
		/// </summary>
		/// <param name="wildCardFilter">List of enabling filters, null=disable filter</param>
		public static void SetFileIgnoreFilter(List<string> wildCardFilter)
		{
			_worker.SetFileIgnoreFilter(wildCardFilter);
		}

		/// <summary>
		/// Set global ignore filter for directories based on windows format filters (i.e. asterix = any string...), non matcing directories will not be synced...
		/// </summary>
		/// <param name="wildCardFilter">List of enabling filters, null=disable filter</param>
		public static void SetDirectoryIgnoreFilter(List<string> wildCardFilter)
		{
			_worker.SetDirectoryIgnoreFilter(wildCardFilter);
		}

		/// <summary>
		/// Send a request to ONLINEVIEWER to update a 2D model previously uploaded to Terrasync.
		/// </summary>
		/// <param name="fileNames">The filenames of the model.</param>
		/// <param name="epsgId">Coordinate system, currently no other systems than EPSG:3006 are supported</param>
		/// <param name="description">Description of the model - Default empty</param>
		/// <param name="logicalId">Model will be replaced if LogicalId is equal on existing version. If LogicalId is not given, model will be added as new if FileName is not already existing.</param>
		/// <param name="responsecode"></param>
		/// <remarks>If model is replaced the modeloffsett for the new version will be used and neither OffsetX nor OffsetY should be specified.</remarks>
		/// <returns>The unique update id</returns>
		public static string NotifyOnlineViewer2dModelUpdate(List<string> fileNames, int epsgId,
			string description, string logicalId, out int responsecode)
		{
			return _worker.NotifyOnlineViewer2dModelUpdate(fileNames, epsgId, description, logicalId, out responsecode);
		}

		/// <summary>
		/// Returns the state of an update
		/// </summary>
		/// <param name="updateId">id of the update</param>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		/// <remarks>
		/// Status 'Done' indicates that a file has been uploaded to Terra Q: and that it has been sent to and recieved by ONLINEVIEWER</remarks>
		public static WorkflowStatus Get2dModelUpdateStatus(string updateId, out int responsecode)
		{
			// Only the status is returned. The rest of the workflow result is dropped.
			var statusResult = _worker.GetWorkflowStatus(updateId, out responsecode);
			return statusResult.status;
		}

		/// <summary>
		/// Send a request to ONLINEVIEWER to update a 3D model previously uploaded to Terrasync.
		/// </summary>
		/// <param name="fileNames">The filenames of the model</param>
		/// <param name="epsgId">Coordinate system, currently no other systems than EPSG:3006 are supported</param>
		/// <param name="description">Description of the model - Default empty</param>
		/// <param name="logicalId">Model will be replaced if LogicalId is equal on existing version. If LogicalId is not given, model will be added as new if FileName is not already existing.</param>
		/// <param name="offsetX">Offset X (kept for backwards compatibility)</param>
		/// <param name="offsetY">Offset Y (kept for backwards compatibility)</param>
		/// <param name="responsecode"></param>
		/// <remarks>If model is replaced the modeloffsett for the new version will be used and neither OffsetX nor OffsetY should be specified.</remarks>
		public static void NotifyOnlineViewer3dModelUpdate(List<string> fileNames, int epsgId,
			string description, string logicalId, double offsetX, double offsetY, out int responsecode)
		{
			_worker.NotifyOnlineViewer3dModelUpdate(fileNames, epsgId, description, logicalId, offsetX, offsetY, out responsecode);
		}

		/// <summary>
		/// Get metadata about a project (currently only information about open revision is supplied)
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static ProjectMetadata GetProjectMetadata(out int responsecode)
		{
			return _worker.GetProjectMetadata(out responsecode);
		}
		/// <summary>
		/// Will remove all session information, i.e. tenantsunique id,   Id's and the user discovery file from memory and disk
		/// </summary>
		public static void Logout()
		{
			_worker.Logout();
		}

		/// <summary>
		/// Returns the UI instance that was started, so the caller can hold on to it.
		/// StopFileBrowserUi stops it through the worker.
		/// </summary>
		public static FileBrowserUI StartFileBrowserUi(IFileBrowserUICallback callback)
		{
			return _worker.StartFileBrowserUi(callback);
		}

		public static void StopFileBrowserUi()
		{
			_worker.StopFileBrowserUi();
		}

		/// <summary>
		/// Returns a list of status events. The list is emptied when the events are returned.
		/// </summary>
		/// <returns></returns>
		public static List<StatusEvent> GetStatusEvents()
		{
			return _worker.GetStatusEvents();
		}

		/// <summary>
		/// Get all projects (and their accessible partitions) for a user.
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static List<PartitionTagsInProject> GetAllAccessibleProjectPartitions(out int responsecode)
		{
			return _worker.GetAllAccessiblePartitionTags(out responsecode);
		}

		/// <summary>
		/// Get current version of files in the accessible user directories.
		/// </summary>
		/// <param name="responsecode"></param>
		/// <returns></returns>
		public static List<Tag> GetUserDirectoryTags(out int responsecode)
		{
			return _worker.GetUserDirectoryTags(out responsecode);
		}

		/// <summary>
		/// Gets info for displaying in Tools -> Download copy for a project's partition.
		/// </summary>
		/// <returns></returns>
		public static InfoForDownloadCopy GetInfoForDownloadCopy(string projectId, string partitionId, out int responsecode)
		{
			return _worker.GetInfoForDownloadCopy(projectId, partitionId, out responsecode);
		}

		/// <summary>
		/// Checks if any of the specified metadata files defines a measurement.
		/// </summary>
		/// <returns></returns>
		public static bool AnyMeasurementsExistsForFile(string fileName, out int responsecode)
		{
			return _worker.AnyMeasurementsExistsForFile(fileName, out responsecode);
		}

		/// <summary>
		/// Checks if any of the specified metadata files defines a measurement.
		/// </summary>
		/// <returns></returns>
		public static bool AnyMeasurementsExistsForFile(string fileName, string internalFileId, out int responsecode)
		{
			return _worker.AnyMeasurementsExistsForFile(fileName, internalFileId, out responsecode);
		}
	}

	/// <summary>
	/// Contains information about the download copy size and number of files in a partition.
	/// </summary>
	public class InfoForDownloadCopy
	{
		/// <summary>
		/// Values are fixed at construction. The properties have no setters.
		/// </summary>
		public InfoForDownloadCopy(long byteSize, int filesInPartition, int filesLocked)
		{
			ByteSize = byteSize;
			FilesInPartition = filesInPartition;
			FilesLocked = filesLocked;
		}

		/// <summary>
		/// Total bytesize of the partition.
		/// </summary>
		public long ByteSize { get; }

		/// <summary>
		/// Total number of files in the partition (excl metadata and cache folders).
		/// </summary>
		public int FilesInPartition { get; }

		/// <summary>
		/// Number of locked files in the partition.
		/// </summary>
		public int FilesLocked { get; }
	}

	/// <summary>
	/// Contains overview status of up and download filse
	/// </summary>
	public class FileSyncStatus
	{
		/// <summary>
		/// Number of files left to download to early/start or now state of file downsync
		/// </summary>
		public int FilesLeftToDownload { get; set; }

		/// <summary>
		/// Bytesize  of files left to download
		/// </summary>
		public long BytesLeftToDownload { get; set; }

		/// <summary>
		/// Number of files left to upload to early/start or now state of file upsync
		/// </summary>
		public int FilesLeftToUpload { get; set; }

		/// <summary>
		/// Bytesize  of files left to upload
		/// </summary>
		public long BytesLeftToUpload { get; set; }

		/// <summary>
		/// Resets the counters in place, so holders of this same instance see zeros.
		/// </summary>
		public void Clear()
		{
			FilesLeftToDownload = 0;
			BytesLeftToDownload = 0;
			FilesLeftToUpload = 0;
			BytesLeftToUpload = 0;
		}
		/// <summary>
		/// Builds a new instance from the field-by-field sum. Neither operand is changed. For
		/// example, 2 files and 100 bytes plus 3 files and 50 bytes gives 5 files and 150 bytes.
		/// Sums are unchecked by default and can wrap on overflow.
		/// </summary>
		public static FileSyncStatus operator +(FileSyncStatus left, FileSyncStatus right)
		{
			FileSyncStatus updateStatus = new FileSyncStatus();
			updateStatus.FilesLeftToDownload = left.FilesLeftToDownload + right.FilesLeftToDownload;
			updateStatus.BytesLeftToDownload = left.BytesLeftToDownload + right.BytesLeftToDownload;
			updateStatus.FilesLeftToUpload = left.FilesLeftToUpload + right.FilesLeftToUpload;
			updateStatus.BytesLeftToUpload = left.BytesLeftToUpload + right.BytesLeftToUpload;

			return updateStatus;
		}
		/// <summary>
		/// Field-by-field difference in a new instance. A field goes negative when the right side
		/// is larger. For example, 3 files minus 5 files gives -2.
		/// </summary>
		public static FileSyncStatus operator -(FileSyncStatus left, FileSyncStatus right)
		{
			FileSyncStatus updateStatus = new FileSyncStatus();
			updateStatus.FilesLeftToDownload = left.FilesLeftToDownload - right.FilesLeftToDownload;
			updateStatus.BytesLeftToDownload = left.BytesLeftToDownload - right.BytesLeftToDownload;
			updateStatus.FilesLeftToUpload = left.FilesLeftToUpload - right.FilesLeftToUpload;
			updateStatus.BytesLeftToUpload = left.BytesLeftToUpload - right.BytesLeftToUpload;

			return updateStatus;
		}
	}

	/// <summary>
	/// The status of an update
	/// Currently only uploading (i.e. terra q: web api), downloading (i.e. terra q: sessions) and integrated in T3D (i.e. viewer has completed necessary operations on clients) is supported.
	/// </summary>
	public class StatusEvent
	{
		/// <summary>
		/// No range checks are made. Status and ResponseId are stored as given.
		/// </summary>
		public StatusEvent(StatusEventType type, int status, string responseId)
		{
			Type = type;
			Status = status;
			ResponseId = responseId;
		}

		/// <summary>
		/// Lets callers write var (type, status, id) = evt.
		/// </summary>
		public void Deconstruct(out StatusEventType type, out int status, out string responseId)
		{
			type = Type;
			status = Status;
			responseId = ResponseId;
		}

		/// <summary>
		/// The type of event. See StatusEventType enum for values.
		/// </summary>
		public StatusEventType Type { get; set; }

		/// <summary>
		/// Status of this event. 
		/// When Type==StatusEventType.Integration: Status holds the ResponseId that was successfully imported.
		/// When Type==StatusEventType.DownloadStatus: Status holds new percent progress of the session.
		/// Unchanged when Type==StatusEventType.UploadStatus.
		/// </summary>
		public int Status { get; set; }

		/// <summary>
		/// ResponseId for the event.
		/// </summary>
		public string ResponseId { get; set; }
	}

	/// <summary>
	/// The status of a progress event
	/// Type, Progress and Title relevant for progress window
	/// Percent = 0..100
	/// </summary>
	public class ProgressEvent
	{
		/// <summary>
		/// The int progress is stored in a double property, so 42 becomes 42.0. The 0..100 range is
		/// not enforced here.
		/// </summary>
		public ProgressEvent(ProgressEventType type, int progress, string title)
		{
			Type = type;
			Progress = progress;
			Title = title;
		}

		/// <summary>
		/// Deconstructs progress as double, matching the property rather than the int constructor
		/// parameter.
		/// </summary>
		public void Deconstruct(out ProgressEventType type, out double progress, out string title)
		{
			type = Type;
			progress = Progress;
			title = Title;
		}

		/// <summary>
		/// If this progress window should display only free text and possibly a opption to abort. Types: TextStart, TextUpdate, TextClose, PercentageStart, PercentageUpdate, PercentageClose
		/// </summary>
		public ProgressEventType Type { get; set; }

		/// <summary>
		/// The current (new) progress value 
		/// Only valid for ProgressEventType.PercentageStart and ProgressEventType.PercentageUpdate. Value between 0-100
		/// </summary>
		public double Progress { get; set; }

		/// <summary>
		/// The title (free text) to be shown in the progress window. 
		/// Only valid for ProgressEventType.PercentageStart and ProgressEventType.TextStart
		/// Not possible to change...
		/// </summary>
		public string Title { get; set; }
	}
}
