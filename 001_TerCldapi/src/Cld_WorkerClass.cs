using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TerCldapi.Properties;
using TerProAdmModule;
using TerProAdmModule.ApiModels;
using TerProAdmModule.Utils;
using TerCldapi.ApiModels;
using static TerCldapi.CldApi;
using Project = TerCldapi.ApiModels.Project;
using TerCldapi.UI;
using ValroLor;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

namespace TerCldapi
{
    public class Cld_WorkerClass
    {
        private object m_tenantMutex = new object();
        private object m_projectsMutex = new object();
        private object m_partitionsMutex = new object();
        private object m_userDirsMutex = new object();

        public event StatusAction OnStatusEvent;

        private List<StatusEvent> m_statusEvents = new List<StatusEvent>();

        public event ProgressAction OnProgressEvent;

        public event HelpAction OnHelpEvent;

        private CldApi _dataApiProject;
        private CldApi _dataApiAsBuilt;
        private CldApi _dataApiAsBuiltVT;
        private CldApi _dataApiUserDir;

        private CldTag _ProjectFiles;
        private CldTag _UserDirFiles;
        private CldTag _ImportFiles;
        private CldTag _VisualizationToolsFiles;

        private List<CldTag> _tags;
        private List<CldTag> _readWriteTags;

        private CancellationTokenSource _tokenSourceSync = null;
        private Task _taskSync = null;

        CancellationTokenSource m_projectCacheTokenSource = null;
        Task m_projectCacheTask = null;
        List<TerProAdmModule.ApiModels.Tenant> m_cachedTenants = null;
        List<TerProAdmModule.ApiModels.Project> m_cachedProjects = null;
        List<PartitionTagsInProject> m_cachedPartitions = null;
        List<Tag> m_cachedUserDirs = null;

        private Dictionary<string, ModelUpdateStatus> WorkFlows =
            new Dictionary<string, ModelUpdateStatus>();

        private FileBrowserUI m_fileUi = null;

        public void StatusEventInvoke(StatusEventType type, int status, string responseid)
        {
            OnStatusEvent?.Invoke(type, status, responseid);
        }

        public void ProgressEventInvoke(ProgressEventType type, double progress, string title)
        {
            OnProgressEvent?.Invoke(type, progress, title);
        }

        public bool HelpEventInvoke(string helpKey)
        {
            return OnHelpEvent?.Invoke(helpKey) ?? false;
        }
        
        public ProAdmWorkerClass ProjectsWorker
        {
            get{ return ProAdmIntegration.GetWorker(); }
        }

        public SignalRConnection SignalR
        {
             get{ return ProjectsWorker.SignalR; }           
        }

        /// <summary>
        /// Returns the tag that the file is corresponding to in the local file system
        /// Returns null if the file is not within any of the partition root local paths
        /// </summary>
        /// <param name="fullPath">Full path to the file on the local file system.</param>
        /// <returns>CldTag or null. If the file input is not within any partition.</returns>
        public CldTag GetTagFromFileName(string fullPath)
        {
            // The tags are already sorted according to size of the name of the partition TAG root folders
            // the partitions with longest name are the smallest (or more subtags). So they will be found first.
            return _tags.FirstOrDefault
            (
                tag => 
                {
                    // Tags without a root path belong to categories that were never initialized,
                    // so they never match.
                    if (tag.ProjectPartitionRootPath == null)
                        return false;

                    string root = tag.ProjectPartitionRootPath;

                    // works around a weird bug if the project path is an entire disk.
                    if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        root += Path.DirectorySeparatorChar;

                    return fullPath.StartsWith(root, StringComparison.CurrentCultureIgnoreCase);
                }
            );
        }

        public CldTag ProjectFiles
        {
            get { return _ProjectFiles; }
        }
        public CldTag UserDirFiles
        {
            get { return _UserDirFiles; }
        }

        public CldTag ImportFiles
        {
            get { return _ImportFiles; }
        }

        public CldTag VisualizationToolsFiles
        {
            get { return _VisualizationToolsFiles; }
        }

        public List<CldTag> Tags
        {
            get { return _tags; }
        }

        public List<CldTag> ReadWriteTags
        {
            get { return _readWriteTags; }
        }

        public Cld_WorkerClass(string dataurl)
        {
                _dataApiProject = new CldApi(dataurl);
                _ProjectFiles = new CldTag(_dataApiProject);
                _ProjectFiles.setTagCategory(TagCategory.Partition);

                _dataApiUserDir = new CldApi(dataurl);
                _UserDirFiles = new CldTag(_dataApiUserDir);
                _UserDirFiles.setTagCategory(TagCategory.UserDir);


                // disable as-built sync explicitly
                if (Settings.Default.enableImportExportSyncing)
                {
                    _dataApiAsBuilt = new CldApi(dataurl);
                    _ImportFiles = new CldTag(_dataApiAsBuilt);
                    _ImportFiles.setTagCategory(TagCategory.Import);

                    _dataApiAsBuiltVT = new CldApi(dataurl);
                    _VisualizationToolsFiles = new CldTag(_dataApiAsBuiltVT);
                    _VisualizationToolsFiles.setTagCategory(TagCategory.Import);
                }
            // Only project files and the user directory take part in read-write operations such as
            // unlock-all and the exception lists. The import tags are sync-only.
            _readWriteTags = new List<CldTag> { _ProjectFiles, _UserDirFiles };
            _tags = new List<CldTag> { _ProjectFiles, _UserDirFiles  }; // this only works together with directory model thing on the server. Since they can be hardcoded to versions
            // The import tags are appended after the read-write tags, so path lookup tries them
            // last.
            if (_ImportFiles != null)
                _tags.Add(ImportFiles);
            if (_VisualizationToolsFiles != null)
                _tags.Add(VisualizationToolsFiles);

        }

        ~Cld_WorkerClass()
        {
            // The finalizer cancels and waits for the sync loop. Because the loop's delegate
            // references this instance, the finalizer cannot run while the loop is alive, so
            // Logout or an explicit StopBackgroundTasks is what really stops it.
            StopBackgroundTasks();
        }



        /// <summary>
        /// Sets the callbacks.
        /// </summary>
        /// <param name="progressCallback">The progress callback.</param>
        public void SetCallbacks(ProgressAction progressCallback)
        {
            OnProgressEvent += progressCallback;
            OnHelpEvent += ProjectsWorker.HelpEventInvoke;
            // Status events are queued for polling through GetStatusEvents. Every call adds all
            // three handlers again.
            OnStatusEvent += statusCallback;
        }

        /// <summary>
        /// Retreives the accumolated status events and clear then from the list of events.
        /// </summary>
        /// <returns></returns>
        public List<StatusEvent> GetStatusEvents()
        {
            lock (m_statusEvents)
            {
                // The snapshot and the clear happen under one lock, so every queued event is
                // returned exactly once.
                List<StatusEvent> ret = new List<StatusEvent>(m_statusEvents);
                m_statusEvents.Clear();
                return ret;
            }
        }

        /// <summary>
        /// Status events are queued up and read with GetStatusEvents() in a thread safe manner
        /// </summary>
        /// <param name="type"></param>
        /// <param name="status"></param>
        /// <param name="responseid"></param> 
        private void statusCallback(StatusEventType type, int status, string responseid)
        {
            lock (m_statusEvents)
            {
                m_statusEvents.Add(new StatusEvent(type, status, responseid));
            }
        }

        /// <summary>
        /// An explicit include folder that needs to be synced and included in the download even if the partition is exclusive
        /// It is said to be not for all users, because this include folder feature is not implemnented for all users yet.
        /// </summary>
        /// <param name="includeFolders"></param>
        public void AddIncludeFoldersToProject(List<string> includeFolders)
        {
            _ProjectFiles.AddIncludeFoldersToProject(includeFolders, OnStatusEvent, SignalR);
        }

        /// <summary>
        /// Initializes the project files sync folder. Sync to project/location on the server, partition tag -> replication across servers
        /// There are three categories (tags) used in the TC api today so ProjectFiles, UserDirFiles and ImportFiles are being synced in parallel.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="projectPath">The local project file system path.</param>
        /// <param name="partitionId">Is the partition of the project, base sub tag. Can be empty</param>
        /// <param name="partitionPath">Partition path relative to the projectPath. Can be empty</param>
        /// <param name="responsecode">The responsecode from the https.</param>
        public void InitializeProjectFiles(
            string projectId, 
            string projectPath, 
            string partitionId, 
            string partitionPath, 
            out int responsecode)
        {
            responsecode = 200;

            // close any old project first
            _ProjectFiles.CloseProject();

            try
            {
                _ProjectFiles.SetProjectId(projectId);
                _ProjectFiles.SetTagId(partitionId); // if this isn't set it fails down the hierarchy below
                // partitionPath must start with projectPath plus one separator. For example,
                // project "C:\P" and partition "C:\P\Area1" give the tag name "Area1". A shorter
                // partitionPath throws here and the project is closed again.
                _ProjectFiles.SetTagName(partitionPath.Substring(projectPath.Length + 1));
                _ProjectFiles.SetAndCreateRootPaths(projectPath, partitionPath);
                _ProjectFiles.LoadLocalCache();
                // responsecode is overwritten by each call in turn, so only the last call's code
                // is returned to the caller.
                _ProjectFiles.UpdateRemoteProject(OnStatusEvent, SignalR, out responsecode);
                
                // The directory model is initialized only for project files. The user-dir and
                // import initializers skip this step.
                _ProjectFiles.InitializeDirectoryModel(OnStatusEvent, SignalR, out responsecode);
                _ProjectFiles.SetupDirectoryWatcher(OnStatusEvent);
                if (SignalR != null)
                {
                    SignalR.SubscribeToTag(_dataApiProject.TenantUniqueId, projectId, partitionId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("InitializeProjectFiles error: ", ex);
                _ProjectFiles.CloseProject();
                throw;
            }
        }


        /// <summary>
        /// init initializes the userdir tag if it exists, it's the .User directory usually located in
        /// the application's folder under %localappdata%
        ///
        /// It contains terrainPower local settings, each install is stored in .UserN
        /// It contains downloaded files which are RO, and local files
        /// 
        /// </summary>
        /// <param name="projectPath">Replaces the tag title the computer wanted to sync with</param>
        /// <param name="userDirPath">The corresponding .UserN, where N = versionMajor.</param>
        /// <param name="responsecode">The responsecode from the TC api https call.</param>
        /// 
        public void InitializeUserDirFiles(
            string projectPath, 
            string userDirPath, 
            out int responsecode)
        { 
            string tagName = Path.GetFileName(userDirPath);
            // The user-dir tag is looked up by the folder name of userDirPath, compared
            // case-insensitively, for example ".User7".
            Tag userDirTag = _dataApiUserDir.GetProjectTagsCategory(BaseApi.GlobalProjectId, TagCategory.UserDir, out responsecode).FirstOrDefault(
                t => string.Equals(t.displayName, tagName, StringComparison.CurrentCultureIgnoreCase)
            );

            if (userDirTag == null)
            {
                throw new Exception("Missing userdir tag");
            }

            // Do the same as Ter does for Project files

            InitializeUserDirFiles(userDirTag.id, tagName, projectPath, userDirPath, out responsecode);
        }

        /// <summary>
        /// Initialize the new sync folder for all users settings.
        /// </summary>
        /// <param name="tagId">Id of the user version tag.</param>
        /// <param name="tagName">Name of the user version tag.</param>
        /// <param name="projectPath">Temporary replaces the tag title the computer wanted to sync with</param>
        /// <param name="userDirPath">The corresponding .UserN, where N = versionMajor.</param>
        /// <param name="responsecode">The responsecode from the TC api https call.</param>
        public void InitializeUserDirFiles(
            string tagId,
            string tagName,
            string projectPath,
            string userDirPath,
            out int responsecode)
        {
            responsecode = 200;

            // close any old project first
            _UserDirFiles.CloseProject();

            try
            {
                _UserDirFiles.SetProjectId(BaseApi.GlobalProjectId);
                _UserDirFiles.SetTagId(tagId); // if this isn't set it fails down the hierarchy below // Should not be used, the filter should work with primary tag instead
                _UserDirFiles.SetTagName(tagName);
                _UserDirFiles.SetAndCreateRootPaths(projectPath, userDirPath);
                _UserDirFiles.LoadLocalCache();
                _UserDirFiles.UpdateRemoteProject(OnStatusEvent, SignalR, out responsecode);
                _UserDirFiles.SetupDirectoryWatcher(OnStatusEvent);

                SignalR?.SubscribeToTag(_dataApiUserDir.TenantUniqueId, BaseApi.GlobalProjectId, tagId);
            }
            catch (Exception ex)
            {
                Logger.Error("InitializeUserDirFiles error: ", ex);
                _UserDirFiles.CloseProject();
                throw;
            }
        }

        /// <summary>
        /// Initializes the files that should be exported to a machinecontrol in the field
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="projectPath"></param>
        /// <param name="importPath"></param>
        /// <param name="responsecode"></param>
        /// 
        public void InitializeImportFiles(
            string projectId, 
            string projectPath,
            string importPath, 
            out int responsecode)
        {
            responsecode = 200;

            // When import syncing is disabled this returns 200 and does nothing.
            if (_ImportFiles == null)
                return;

                // close any old projeft first
                _ImportFiles.CloseProject();
                try
                {
                    Tag t = _dataApiAsBuilt.GetProjectTagsCategory(projectId, TagCategory.Import, out responsecode).FirstOrDefault(
                        tag => string.Equals(tag.displayName, ".MachineControl", StringComparison.CurrentCultureIgnoreCase)
                    );

                    // A project without a ".MachineControl" import tag returns with the tag closed
                    // and inactive, and no exception is thrown.
                    if (t == null)
                        return;

                    _ImportFiles.SetProjectId(projectId);
                    _ImportFiles.SetTagId(t.id); // if this isn't set it fails down the hierarchy below
                    _ImportFiles.SetTagName(t.displayName);
                    _ImportFiles.SetAndCreateRootPaths(projectPath, importPath);
                    _ImportFiles.LoadLocalCache();
                    _ImportFiles.UpdateRemoteProject(OnStatusEvent, SignalR, out responsecode);

                    if (SignalR != null)
                    {
                        SignalR.SubscribeToTag(_dataApiAsBuilt.TenantUniqueId, projectId, t.id);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("InitializeImportFiles error: ", ex);
                    _ImportFiles.CloseProject();
                    throw;
                }
        }


        /// <summary>
        /// Initializes the files that should be exported to the TerrainPower Visualization Tools
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="projectPath"></param>
        /// <param name="importPath"></param>
        /// <param name="responsecode"></param>
        /// 
        public void InitializeVisualizationToolsFiles(
            string projectId, 
            string projectPath,
            string importPath, 
            out int responsecode)
        {
            responsecode = 200;

            if (_VisualizationToolsFiles == null)
                return;

                // close any old projeft first
                _VisualizationToolsFiles.CloseProject();
                try
                {
                    Tag t = _dataApiAsBuiltVT.GetProjectTagsCategory(projectId, TagCategory.Import, out responsecode).FirstOrDefault(
                        tag => string.Equals(tag.displayName, ".VisualizationTools", StringComparison.CurrentCultureIgnoreCase)
                    );

                    // A project without a ".VisualizationTools" import tag leaves this tag closed,
                    // in the same way as the MachineControl tag.
                    if (t == null)
                        return;

                    _VisualizationToolsFiles.SetProjectId(projectId);
                    _VisualizationToolsFiles.SetTagId(t.id); // if this isn't set it fails down the hierarchy below
                    _VisualizationToolsFiles.SetTagName(t.displayName);
                    _VisualizationToolsFiles.SetAndCreateRootPaths(projectPath, importPath);
                    _VisualizationToolsFiles.LoadLocalCache();
                    _VisualizationToolsFiles.UpdateRemoteProject(OnStatusEvent, SignalR, out responsecode);
                    
                    if (SignalR != null)
                    {
                        SignalR.SubscribeToTag(_dataApiAsBuiltVT.TenantUniqueId, projectId, t.id);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("InitializeVisualizationToolsFiles error: ", ex);
                    _VisualizationToolsFiles.CloseProject();
                    throw;
                }
        }


        /// <summary>
        /// Sets whether the running instance of the machine control is used in FieldMode
        /// The logic for disabling and enabling sync with tc api.
        /// </summary>
        /// <param name="isStartedInFieldMode"></param>
        public void SetStartedInFieldMode(bool isStartedInFieldMode)
        {
            foreach(var tag in Tags)
            {
                tag.SetStartedInFieldMode(isStartedInFieldMode);
            }
        }

        public void StartProjectsAndPartitionsTask()
        {
            // Any previous cache task is cancelled and the caches are cleared first, so the new
            // run fetches projects and partitions fresh instead of returning the old lists.
            AbortProjectsAndPartitionTask();
            m_projectCacheTokenSource = new CancellationTokenSource();
            m_projectCacheTask = Task.Run(() =>
            {
                // Each parallel fetch writes its own slot: 0 for tenants, 1 for projects, 2 for
                // partitions. This lets the failure report pick the first code that is not 200.
                var responsecodes = new int[3];
                try
                {
                    Task.WaitAll(
                        Task.Run(() => GetTenantList(out responsecodes[0])),
                        Task.Run(() => GetProjectList(out responsecodes[1])),
                        Task.Run(() => GetAllAccessiblePartitionTags(out responsecodes[2]))
                    );
                    OnStatusEvent?.Invoke(StatusEventType.ProjectCacheUpdated, 200, "");
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    // A slot is 0 when its fetch threw before assigning a code. FirstOrDefault
                    // returns 0 when no code differs from 200, so a failure with every slot at 200
                    // is reported as 400.
                    int errorCode = responsecodes.FirstOrDefault(code => code != 200);
                    OnStatusEvent?.Invoke(StatusEventType.ProjectCacheUpdated, errorCode != 200 ? errorCode : 400, "");
                    throw;
                }
            }, m_projectCacheTokenSource.Token);
        }

        /// <summary>
        /// Gets the tenant information.
        /// </summary>
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <returns></returns>
        public TerProAdmModule.ApiModels.Tenant GetTenantInfo(out int responsecode)
        {
            var ret = GetTenantList(out responsecode).FirstOrDefault(tenant => tenant.tenantUniqueId == _dataApiProject.TenantUniqueId);
            if (ret == null)
            {
                responsecode = 404;
                throw new Exception("Tenant not found");
            }
            return ret;
        }

        /// <summary>
        /// Returns a list of all available users's tag. </summary>
        /// Virtual server containing the settings for a single user based on major version.
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <returns>List of tags.</returns>
        public List<Tag> GetUserDirectoryTags(out int responsecode)
        {
            // The cache is filled under the lock, so concurrent first callers make only one
            // request. Later calls report 200 without a request.
            lock (m_userDirsMutex)
            {
                var result = m_cachedUserDirs;
                if (result == null)
                {
                    result = _dataApiUserDir.GetProjectTagsCategory(BaseApi.GlobalProjectId, TagCategory.UserDir, out responsecode);
                    m_cachedUserDirs = result;
                }

                responsecode = 200;
                return result;
            }
        }

        /// <summary>
        /// Returns the userdir tag based on the version
        /// </summary>
        /// <param name="versionMajor">The current TerrainPower version</param>
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <returns>The tag.</returns>
        public Tag GetUserDirectoryTagInfo(int versionMajor, out int responsecode)
        {
            // The tag name is ".User" followed by the major version, for example ".User7" for
            // version 7. The match is case-sensitive here, unlike in InitializeUserDirFiles.
            var tagName = $".User{versionMajor}";
            var ret = GetUserDirectoryTags(out responsecode).FirstOrDefault(tagIter => tagIter.displayName == tagName);
            if (ret == null)
            {
                responsecode = 404;
                throw new Exception("Tag not found");
            }
            return ret;
        }

        /// <summary>
        /// Creates a valid backend tag based on the version of TerrainPower.ect
        /// </summary>
        /// <param name="versionMajor">Major Version</param>
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <returns>The created tag.</returns>
        public Tag CreateUserDirectoryTag(int versionMajor, out int responsecode)
        {
            var tagName = $".User{versionMajor}";
            lock (m_userDirsMutex)
            {
                var tag = _dataApiUserDir.CreateProjectTag(BaseApi.GlobalProjectId, tagName, TagCategory.UserDir, "", out responsecode);
                // A newly created tag is added to the cache only if the cache is already filled.
                // Otherwise the next GetUserDirectoryTags loads the list, including this tag, from
                // the server.
                if (m_cachedUserDirs != null) m_cachedUserDirs.Add(tag);
                return tag;
            }
        }

        /// <summary>
        /// Returns the row with information
        /// </summary>
        /// <param name="projectId">Guid as a string.</param>
        /// <param name="partitionId">Guid as a string.</param>
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <returns></returns>
        public PartitionTag GetPartitionInfo(
            string projectId, 
            string partitionId, out int responsecode)
        {
            return _ProjectFiles.GetPartitionInfo(projectId, partitionId, out responsecode);
        }


        /// <summary>
        /// Sets the terrain power version of the box for the specified project + partition. </summary>
        /// <param name="projectId">Example aad5e18c-9bb5-45dd-8807-10665cc0eca1.</param>
        /// <param name="partitionId">Example 5bd4b681-5c7e-46c3-83ef-ea8185e4dd61.</param>
        /// <param name="versionMajor">Current version of TerrainPower, example 7 means 7.x.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// <returns></returns>
        public void SetPartitionVersion(string projectId, string partitionId, int versionMajor, out int responsecode)
        {
            _ProjectFiles.SetPartitionVersion(projectId, partitionId, versionMajor, out responsecode);
        }

        /// <summary>
        /// Aborts the projects and partition cache task if one is running.
        /// </summary>
        public void AbortProjectsAndPartitionTask()
        {
            try
            {
                // The token is cancelled and the task is awaited before the caches are nulled, so
                // a fetch still running cannot write its result after the reset.
                if (m_projectCacheTask != null)
                {
                    m_projectCacheTokenSource?.Cancel();
                    Task.Run(() => m_projectCacheTask).Wait();
                }
            }
            catch { }
            try
            {
                m_projectCacheTokenSource?.Dispose();
                m_projectCacheTask?.Dispose();
            }
            catch { }

            m_projectCacheTokenSource = null;
            m_projectCacheTask = null;
            // Only the project and partition caches are cleared. The tenant and user-dir caches
            // live until Logout.
            m_cachedProjects = null;

            m_cachedPartitions = null;
        }



        /// <summary>
        /// Figures out if the file can be found withen any of the sync folder structures
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool FileExistsInProject(string fileName)
        {
            var tag = GetTagFromFileName(fileName);
            if (tag == null)
                throw new Exception("Did not find tag");

            return tag.FileExistsInProject(fileName);
        }

        /// <summary>
        /// Opens a pot file in the server instance. Link opening mechanismn that works across browsers and setups.
        /// </summary>
        /// <param name="fileName"></param>
        public void FindFileInWebApp(string fileName)
        {
            var tag = GetTagFromFileName(fileName);
            if (tag == null)
                throw new Exception("Did not find tag");

            tag.FindFileInWebApp(fileName);
            
        }

        /// <summary>
        /// Returns a list of projects that the user identified by the API token is a part of.
        /// Note: Doesn't use the cache in favor of having the most accurate response in case we opt to add dynamic updates of list of connected projects.
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// </summary>
        /// <returns>List of projects.</returns>
        public IList<string> GetProjects(out int responsecode)
        {
            return _dataApiProject.GetProjects(out responsecode);
        }

        public void SetPartitionName(string partitionName)
        {
            _ProjectFiles.SetTagName(partitionName);
        }

        /// <summary>
        /// Retrieves tags in a project from the API, caches the information.
        /// <param name="projectId">Guid as a string.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// </summary>
        /// <returns>List of tags in the project.</returns>
        public List<Tag> GetProjectTags(
            string projectId, out int responsecode)
        {
            return _dataApiProject.GetProjectTags(projectId, out responsecode);
        }

        public List<Tag> GetProjectTagsCategory(string projectId, TagCategory category, out int responsecode)
        {
            return _dataApiProject.GetProjectTagsCategory(projectId, category, out responsecode);
        }

        /// <summary>
        /// Get project tags.
        /// </summary>
        /// <param name="projectId">Guid as a string.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// <returns>List of tags in the project.</returns>
        public List<PartitionTag> GetProjectPartitionTags(
            string projectId, out int responsecode)
        {
            return _dataApiProject.GetProjectPartitionTags(projectId, out responsecode);
        }




        /// <summary>
        /// Returns the projects of the user, cached after the first call.
        /// </summary>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// <returns>List of projects.</returns>
        public List<TerProAdmModule.ApiModels.Project> GetProjectList(out int responsecode)
        {
            lock (m_projectsMutex)
            {
                var result = m_cachedProjects;
                if (result == null)
                {
                    result = ProjectsWorker.GetUserProjectsMeta(out responsecode);
                    m_cachedProjects = result;
                }
                // On a cache hit no request is made, and the code is forced to 200. A failed first
                // fetch that returned null leaves the cache null, so the next call tries again.
                responsecode = 200;
                return result;
            }
        }

        /// <summary>
        /// Returns the Tenant list.
        /// </summary>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// <returns>List of projects.</returns>
        public List<TerProAdmModule.ApiModels.Tenant> GetTenantList(out int responsecode)
        {
            // User details are fetched outside the lock on every call, even when the tenant list
            // is already cached.
            var user = ProjectsWorker.GetUserDetails(out responsecode);
            lock (m_tenantMutex)
            {
                var result = m_cachedTenants;
                if (result == null)
                {
                    // The ref responsecode is the one set by GetUserDetails and may be overwritten
                    // by GetTenants. The cached result is reported as 200 either way.
                    result = ProjectsWorker.GetTenants(user.userPrincipalName,null,ref responsecode);
                    m_cachedTenants = result;
                }
                responsecode = 200;
                return result;
            }
        }

        /// <summary>
        /// Retrieves all partitions accessible to the user in all projects to which the user has access.
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// </summary>
        /// <returns>List of projects TAGS and the partitions stored in the TAG.</returns>
        public List<PartitionTagsInProject> GetAllAccessiblePartitionTags(out int responsecode)
        {
            lock (m_partitionsMutex)
            {
                var result = m_cachedPartitions;
                if (result == null)
                {
                    result = _dataApiProject.GetAllAccessiblePartitionTags(out responsecode);
                    m_cachedPartitions = result;
                }
                responsecode = 200;
                return result;
            }
        }


        /// <summary>
        /// Tags the files with the tag of the given category and name, the tag is created if it is missing.
        /// </summary>
        /// <param name="filesToTag">List of file paths relative to the local project root.</param>
        /// <param name="projectId">Guid as a string.</param>
        /// <param name="category">What kind of tags are there for</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void TagFiles(
            List<string> filesToTag, 
            string projectId, 
            ApiModels.TagCategory category,
            string tagName, 
            out int responsecode)
        {
            // An existing tag with this exact name, compared case-sensitively, is reused.
            // Otherwise one is created, and responsecode then comes from the file-tagging call.
            var tag = GetProjectTagsCategory(projectId, category, out responsecode).FirstOrDefault(tc => tc.displayName == tagName);
            if (tag == null)
            {
                tag = CreateProjectTag(projectId, tagName, category, out responsecode); 
            }   

            _ProjectFiles.TagFiles(filesToTag, tag.id, out responsecode);
        }



        /// <summary>
        /// Defines a partition. Elevated privileses required.
        /// </summary>
        /// <param name="projectId">Guid as a string.</param>
        /// <param name="name">The name of the partition.</param>
        /// <returns>PartitionTag object, defining the partition.</returns>
        public PartitionTag CreateProjectPartitionTag(
            string projectId, 
            string name,
            PartitionMetadata metadata,
            out int responsecode)
        {
            return _dataApiProject.CreateProjectPartitionTag(projectId, name, metadata, out responsecode);
        }

        /// <summary>
        /// Defines an import tag.
        /// </summary>
        /// <param name="projectId">Guid as a string.</param>
        /// <param name="name">The name of the tag.</param>
        /// <returns>Tag object, defining the partition.</returns>
        public Tag CreateProjectTag(
            string projectId, 
            string name,
            ApiModels.TagCategory category,
            out int responsecode)
        {
            return _dataApiProject.CreateProjectTag(projectId, name, category, "", out responsecode);
        }

        /// <summary>
        /// Deletes a tag that was used for tagging files in the @Project directory.
        /// </summary>
        /// <param name="TagId">Guid as a string.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void DeleteProjectTag(string TagId, out int responsecode)
        {
            _dataApiProject.DeleteProjectTag(TagId.Trim(), out responsecode);
        }

        /// <summary>
        /// Marks the file as imported, id is found in a meta key value pair
        /// </summary>
        /// <param name="FileId"></param>
        /// <param name="importedIntoFileId"></param>
        /// <param name="responsecode"></param>
        public void MarkAsImported(string FileId, string importedIntoFileId, out int responsecode)
        {
            responsecode = 0;
            // responsecode ends as the code of the last MarkAsImported that ran, or 0 when the id
            // is found in neither tag.
            if (_ImportFiles != null && _ImportFiles.FindFileInProjectById(_ImportFiles.GetRemoteProject(), FileId) != null)
            {
                _ImportFiles.MarkAsImported(FileId, importedIntoFileId, out responsecode);
            }

            // When import syncing is disabled both import tags are null and nothing is marked.
            if (_VisualizationToolsFiles != null && _VisualizationToolsFiles.FindFileInProjectById(_VisualizationToolsFiles.GetRemoteProject(), FileId) != null)
            {
                _VisualizationToolsFiles.MarkAsImported(FileId, importedIntoFileId, out responsecode);
            }
        }

        /// <summary>
        /// Returns all the files in the project per the api, files are unordered though!
        /// </summary>
        /// <param name="project"></param>
        /// <param name="responsecode"></param>
        /// <returns></returns>
        public Project GetProjectFiles(string project, out int responsecode)
        {
            string dummy;
            return _dataApiProject.GetProjectFiles(project, null, out responsecode, out dummy);
        }

        /// <summary>
        /// Replaces references to a new (project path, sync folder path)
        /// </summary>
        /// <param name="path">Project Path</param>
        /// <param name="partitionpath">The sync folder that the instance wants to sync</param>
        public void SetAndCreateRootPaths(string path, string partitionpath)
        {
            _ProjectFiles.SetAndCreateRootPaths(path, partitionpath);
        }


        /// <summary>
        /// Starts the files overview user interface asking the user what files
        /// he wants to download.
        /// </summary>
        public List<FileToImport> StartFilesOverviewUi(List<string> filesInCurrentModel, List<string> resultApplayers, out string importToThisLayer)
        {
            List<FileToImport> filesForImport = null;
            importToThisLayer = null;
            try
            {
                using (var fileFilterForm = new FilesOverviewUi(this, filesInCurrentModel, resultApplayers, OnHelpEvent))
                {
                    if (fileFilterForm.ShowDialog() == DialogResult.OK)
                    {
                        filesForImport = fileFilterForm.FilesToImport;
                        importToThisLayer = fileFilterForm.ImportTargetLayer;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("StartFilesOverviewUi error: ", ex);
                throw;
            }
            return filesForImport;
        }

        /// <summary>
        /// Lock file. Exclusive Edit mode.
        /// </summary>
        /// <param name="filePath">Path of file to download.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void LockFile(string filePath, out int responsecode)
        {
            responsecode = 0;
            var tag = GetTagFromFileName(filePath);
            if (tag == null)
                throw new Exception("Did not find tag");

            tag.LockFileVersioned(filePath, OnStatusEvent, SignalR, out responsecode);
        }

        /// <summary>
        /// Locks the specified file by itself  
        /// </summary>
        /// <param name="lockThisFile"></param>
        /// <returns></returns>
        public void LockFile(FileWithMetaData lockThisFile, out int responsecode)
        {
            _ProjectFiles.LockFile(lockThisFile, out responsecode);
        }

        /// <summary>
        /// Lock one or multiple file(s). Exclusive Edit mode.
        /// </summary>
        /// <param name="filesToLock"></param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// <returns>List of files locked.</returns>
        public List<string> LockFiles
        (
            List<string> filesToLock,
            out int responsecode
        )
        {
            responsecode = 0;
            if (filesToLock.Count() == 0)
                return new List<string>();

            // Only the first path picks the tag, so every path in the list must lie under the same
            // sync root. An empty list, or a first path outside every root, returns an empty list
            // with code 0.
            var tag = GetTagFromFileName(filesToLock[0]);
            if (tag == null)
                return new List<string>();

            return tag.LockFilesVersioned(filesToLock, OnStatusEvent, SignalR, out responsecode);
        }


        /// <summary>
        /// Unlocks a single or multiple file 
        /// The file is either locked by another user or by the same user in another machine
        /// or the de-sync between the local keep alive mechaizm and the server the user might want to close a lock.
        /// </summary>
        /// <param name="unlockThisFile"></param>
        /// <param name="responsecode"></param>
        public void UnLockFileForced(FileWithMetaData unlockThisFile, out int responsecode)
        {
            _ProjectFiles.UnLockFileForced(unlockThisFile, out responsecode);
        }

        /// <summary>
        /// Unlocking a file that the user does not own. Someone else has the lock (force an unlock of someone elses lock)
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="responsecode"></param>
        public void UnLockFileForced(string filePath, out int responsecode)
        {
            _ProjectFiles.UnLockFileForced(filePath, out responsecode);
        }

        /// <summary>
        /// Remove a lock posted on a file. See LockFile.
        /// </summary>
        public void UnLockFile(string filePath, bool uploadchanges, out int responsecode)
        {
            responsecode = 0;

            var tag = GetTagFromFileName(filePath);
            if (tag == null)
                throw new Exception("Did not find tag");
          
            tag.UnLockFile(filePath, uploadchanges, OnStatusEvent, SignalR, out responsecode);
        }

        /// <summary>
        /// Unlocks multiple files.
        /// </summary>
        /// <param name="filePaths">List of file paths relative to the local project root.</param>
        /// <param name="uploadchanges">Whether the locally changed files should be uploaded.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void UnlockFiles(List<string> filePaths, bool uploadchanges, out int responsecode)
        {
            responsecode = 0;
            if (filePaths.Count() == 0)
                return;

            // Unlocking follows the same rule as locking: the first path picks the tag, and an
            // empty or unmatched list is a no-op with code 0.
            var tag = GetTagFromFileName(filePaths[0]);
            if (tag == null)
                return;

            tag.UnlockFiles(filePaths, uploadchanges, OnStatusEvent, SignalR, out responsecode);
        }


        /// <summary>
        /// Removes all locks posted by the user. Send warning if there are any files to lock, but this should happen at application startup because no files should be locked at this point.
        /// </summary>
        public void UnlockAllFilesLockedByMe(out int responsecode)
        {
            responsecode = 0;

            foreach (CldTag readwritefiles in _readWriteTags.Where(tag => tag.IsActive))
            {
                // With more than one active read-write tag, responsecode keeps only the last tag's
                // code.
                readwritefiles.UnlockAllFilesLockedByMe(OnStatusEvent, SignalR, out responsecode);
            }
        }

        /// <summary>
        /// Will download the file (even if UI is not locked by you). Returns True if file needs local save inside application.
        /// </summary>
        /// <param name="fullPathToFile">Path of file to download relative to local project root.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void DownloadFileIfCloudIsNewer(string fullPathToFile, out int responsecode)
        {
            responsecode = 0;

            var tag = GetTagFromFileName(fullPathToFile);
            if (tag == null)
                throw new Exception("Did not find tag");

            tag.DownloadFileIfCloudIsNewer(fullPathToFile, OnStatusEvent, SignalR, out responsecode);
        }


        /// <summary>
        /// Untaggs files that were previously tagged.
        /// </summary>
        /// <param name="filesToUntag">List of file paths relative to the local project root.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void UntagProjectFiles(List<string> filesToUntag, out int responsecode)
        {           
            _ProjectFiles.UntagProjectFiles(filesToUntag, out responsecode);
        }


        /// <summary>
        /// Uploads multiple new files.
        /// </summary>
        /// <param name="filePaths">List of file paths relative to the local project root.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        /// <returns>List of files uploaded.</returns>
        public List<string> UploadNewFiles(List<string> filePaths, out int responsecode)
        {
            // The checks for each defined tag happens as well.
            responsecode = 0;
            if (filePaths.Count() == 0)
                return new List<string>();

            // Uploading follows the same rule as locking: the first path chooses the tag for the
            // whole list.
            var tag = GetTagFromFileName(filePaths[0]);
            if (tag == null)
                return new List<string>();

            return tag.UploadNewFiles(filePaths, out responsecode, OnStatusEvent, OnProgressEvent, SignalR);
        }
        #region GUI


        /// <summary>
        /// Is used to give a list of unversioned files inside a tag category.
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public FileBrowserUI StartFileBrowserUi(IFileBrowserUICallback callback)
        {
            try
            {
                m_fileUi = new FileBrowserUI(this, callback);
                m_fileUi.Show();
                return m_fileUi;
            }
            catch (Exception ex)
            {
                Logger.Error("StartFileBrowserUi error: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Stops the file browser UI if it is not null.
        /// </summary>
        public void StopFileBrowserUi()
        {
            try
            {
                m_fileUi?.Close();
                m_fileUi = null;
            }
            catch (Exception ex)
            {
                Logger.Error("StopFileBrowserUi error: ", ex);
                throw;
            }
        }

        #endregion

        public void syncutility_tagFileWithMissingPartition(out int responsecode, out int filesTagged)
        {
            _ProjectFiles.syncutility_tagFileWithMissingPartition(out responsecode, out filesTagged);
        }

        /// <summary>
        /// Renames a file inside one of the sync folders.
        /// </summary>
        /// <param name="originalFile"></param>
        /// <param name="newName"></param>
        /// <param name="responsecode"></param>
        public void RenameFile(string originalFile, string newName, out int responsecode)
        {
            responsecode = 0;

            var tag = GetTagFromFileName(originalFile);
            if (tag == null)
                throw new Exception("Did not find tag");

            tag.RenameFile(originalFile, newName, OnStatusEvent, out responsecode);
        }


        public string GetFileNameFromId(string fileId)
        {
            foreach (var tag in Tags)
            {
                // This returns the first tag whose remote project holds the id, as a full local
                // path, or null.
                FileWithMetaData file = tag.FindFileInProjectById(tag.GetRemoteProject(), fileId);
                if (file != null)
                {
                    return tag.GetFullPathInsideProjectLocalRootPath(file);
                }
            }
            return null;
        }

        public string GetFileNameFromIdInProject(string fileId, out int responsecode)
        {
            responsecode = 0;
            // Without an open project, or with an empty id, this returns null with code 0.
            if (string.IsNullOrEmpty(fileId) || string.IsNullOrEmpty(_ProjectFiles.ProjectId)) return null;

            FileWithMetaData file = null;
            foreach (var tag in Tags)
            {
                file = tag.FindFileInProjectById(tag.GetRemoteProject(), fileId);
                if (file != null)
                    break;
            }

            // Cached remote projects are searched first. The server is only asked when no tag
            // knows the id.
            if (file == null)
            {
                file = _dataApiProject.GetFileMetaData(fileId, out responsecode);
            }

            if (file == null) return null;

            // The server path uses forward slashes. For example, metadata path "a/b" with name
            // "c.txt" becomes "a\b\c.txt". The result is relative, not a full local path.
            return Path.Combine(file.metadata.path, file.metadata.name).Replace("/", "\\");
        }

        public FileWithMetaData FindFileInLocalCache(string fileName)
        {
            var tag = GetTagFromFileName(fileName);
            if (tag == null)
                return null;

            return tag.FindFileInProjectByName(tag.GetLocalCache(), fileName);
        }

        public FileWithMetaData FindFileInRemoteProject(string fileName)
        {
            var tag = GetTagFromFileName(fileName);
            if (tag == null)
                return null;
            
            return tag.FindFileInProjectByName(tag.GetRemoteProject(), fileName);
        }

        /// <summary>
        /// Remeoves file from server instance and download the update for the local cache.
        /// </summary>
        /// <param name="filePath">Path of file to delete.</param>
        /// <param name="responsecode">Out parameter for the response code from the HTTPS call.</param>
        public void DeleteFile(string filePath, out int responsecode)
        {
            responsecode = 0;
            var tag = GetTagFromFileName(filePath);
            if (tag == null)
                throw new Exception("Did not find tag");
               
            tag.DeleteFile(filePath, OnStatusEvent, out responsecode);
        }

        public void DeleteFile(FileWithMetaData deleteThisFile, out int responsecode)
        {
            _ProjectFiles.DeleteFile(deleteThisFile, OnStatusEvent, out responsecode);
        }
     
        #region backgrounds
        /// <summary>
        /// This function starts a background task to syc dirs per interval of 15 seconds
        /// </summary>
        private void StartBackgroundTasks()
        {
            // Any running loop is stopped first, so at most one sync task and one token source
            // exist at a time. SetTenantUniqueId calls this on every tenant change.
            StopBackgroundTasks();
            _tokenSourceSync = new CancellationTokenSource();
            _taskSync = Task.Run(SyncTagsAsync, _tokenSourceSync.Token);
        }

        /// <summary>
        /// Stop background tasks.
        /// </summary>
        public void StopBackgroundTasks()
        {
            try
            {
                if (_taskSync != null)
                {
                    _tokenSourceSync?.Cancel();
                    // The wait happens on a pool thread through Task.Run. When the sync task was
                    // cancelled, Wait throws, and the empty catch below absorbs that.
                    Task.Run(() => _taskSync).Wait();
                }
            }
            catch { }
            // Dispose is attempted even if the wait failed. The fields are then nulled, so a later
            // Start never reuses a disposed token source.
            try
            {
                _tokenSourceSync?.Dispose();
                _taskSync?.Dispose();
            }
            catch { }

            _tokenSourceSync = null;
            _taskSync = null;
        }
        #endregion

        public void StartSyncDir()
        {
            foreach (var tag in _tags.Where(tag => tag.IsActive))
            {
                tag.StartSyncDir();
            }
        }

        public void StopSyncDir()
        {
            foreach (var tag in _tags.Where(tag => tag.IsActive))
            {
                tag.StopSyncDir();
            }
        }
        public int WaitForAllTasks(TimeSpan sleepTime, out int responsecode)
        {
            responsecode = 0;
            int ret = 0;
            foreach (var tag in _tags.Where(tag => tag.IsActive))
            {
                // This is the sum over all active tags. responsecode keeps only the last tag's
                // code.
                ret += tag.WaitForAllTasks(OnStatusEvent, SignalR ,sleepTime, out responsecode);
            }
            return ret;
        }

        /// <summary>
        /// how many files are locally changed and or locked by me in the cloud?
        /// </summary>
        /// <returns></returns>
        public FileSyncStatus GetFileSyncStatus()
        {
            var result = (from tag in _tags.Where(tag => tag.IsActive) select tag.FileSyncStatus);
            // With no active tags, an empty status is returned, because Aggregate throws on an
            // empty sequence.
            if (result.Count() == 0)
                return new FileSyncStatus();
            
            return result.Aggregate((left, right) => left + right);
        }


        public void SetUserDetails(UserDetails userDetails)
        {
            foreach (var tag in Tags)
            {
                tag.SetUserDetails(userDetails);
            }
            Telemetry.SetUser(userDetails?.userUniqueId);
        }

        /// <summary>
        /// Sets the tenant unique identifier.
        /// </summary>
        /// <param name="tenantUniqueId"></param>
        public void SetTenantUniqueId(string tenantUniqueId)
        {
            _dataApiProject.SetTenantUniqueId(tenantUniqueId);
            _dataApiUserDir.SetTenantUniqueId(tenantUniqueId);
            
            if (_dataApiAsBuilt != null)
            {
                _dataApiAsBuilt.SetTenantUniqueId(tenantUniqueId);
            }

            if (_dataApiAsBuiltVT != null)
            {
                _dataApiAsBuiltVT.SetTenantUniqueId(tenantUniqueId);
            }

            Telemetry.SetTenantUniqueId(tenantUniqueId);
            
            // Handlers are removed and added again on every tenant change, so each event is
            // delivered once.
            AddSignalREventHandlers();

            StartBackgroundTasks();
        }

        public void AddSignalREventHandlers()
        {
            if (SignalR != null)
            {
                SignalR.OnDisconnect -= OnDisconnect;
                SignalR.OnFilesAddedToTag -= OnFilesAddedToTag;
                SignalR.OnFilesRemovedFromTag -= OnFilesRemovedFromTag;
                SignalR.OnFilesRenamed -= OnFilesRenamed;
                SignalR.OnFilesContentUpdated -= OnFilesContentUpdated;
                SignalR.OnFilesLocked -= OnFilesLocked;
                SignalR.OnFilesUnlocked -= OnFilesUnlocked;
                SignalR.OnWorkflowStatusChanged -= OnWorkflowStatusChanged;
                SignalR.OnFileMarkedAsImported -= OnFileMarkedAsImported;
                SignalR.OnImportedFilesRenamed -= OnImportedFilesRenamed;
                SignalR.OnImportedFileDeleted -= OnImportedFileDeleted;
                SignalR.OnDisconnect += OnDisconnect;
                SignalR.OnFilesAddedToTag += OnFilesAddedToTag;
                SignalR.OnFilesRemovedFromTag += OnFilesRemovedFromTag;
                SignalR.OnFilesRenamed += OnFilesRenamed;
                SignalR.OnFilesContentUpdated += OnFilesContentUpdated;
                SignalR.OnFilesLocked += OnFilesLocked;
                SignalR.OnFilesUnlocked += OnFilesUnlocked;
                SignalR.OnWorkflowStatusChanged += OnWorkflowStatusChanged;
                SignalR.OnFileMarkedAsImported += OnFileMarkedAsImported;
                SignalR.OnImportedFilesRenamed += OnImportedFilesRenamed;
                SignalR.OnImportedFileDeleted += OnImportedFileDeleted;
            }
        }

        private void OnDisconnect(DisconnectEvent e)
        {
            // After a disconnect, cached workflow statuses may be stale. Clearing them sends
            // GetWorkflowStatus back to the REST API, and each active tag refetches its remote
            // project.
            lock (WorkFlows)
            {
                WorkFlows.Clear();
            }
            foreach (var tag in Tags.Where(tag => tag.IsActive))
            {
                tag.InvalidateRemoteProject();
            }
        }

        private void OnFilesUnlocked(FilesUnlockedEvent e)
        {
            // An event is routed only to the active tag whose tenant, project and tag ids all
            // match. Events for tags that are not open are dropped.
            Tags.Where(tag => tag.IsActive).FirstOrDefault(tag => e.TagId == tag.TagId && e.ProjectId == tag.ProjectId && e.TenantUniqueId == tag.TenantUniqueId)?.OnFilesUnlocked(e, OnStatusEvent);
        }

        private void OnFilesLocked(FilesLockedEvent e)
        {
            Tags.Where(tag => tag.IsActive).FirstOrDefault(tag => e.TagId == tag.TagId && e.ProjectId == tag.ProjectId && e.TenantUniqueId == tag.TenantUniqueId)?.OnFilesLocked(e, OnStatusEvent);
        }

        private void OnFilesContentUpdated(FilesContentUpdatedEvent e)
        {
            Tags.Where(tag => tag.IsActive).FirstOrDefault(tag => e.TagId == tag.TagId && e.ProjectId == tag.ProjectId && e.TenantUniqueId == tag.TenantUniqueId)?.OnFilesContentUpdated(e, OnStatusEvent, SignalR);
        }

        private void OnFilesRenamed(FilesRenamedEvent e)
        {
            Tags.Where(tag => tag.IsActive).FirstOrDefault(tag => e.TagId == tag.TagId && e.ProjectId == tag.ProjectId && e.TenantUniqueId == tag.TenantUniqueId)?.OnFilesRenamed(e, OnStatusEvent, SignalR);
        }

        private void OnFilesAddedToTag(FilesAddedToTagEvent e)
        {
            Tags.Where(tag => tag.IsActive).FirstOrDefault(tag => e.TagId == tag.TagId && e.ProjectId == tag.ProjectId && e.TenantUniqueId == tag.TenantUniqueId)?.OnFilesAddedToTag(e, OnStatusEvent, SignalR);
        }

        private void OnFilesRemovedFromTag(FilesRemovedFromTagEvent e)
        {
            Tags.Where(tag => tag.IsActive).FirstOrDefault(tag => e.TagId == tag.TagId && e.ProjectId == tag.ProjectId && e.TenantUniqueId == tag.TenantUniqueId)?.OnFilesRemovedFromTag(e, OnStatusEvent);
        }

        private void OnFileMarkedAsImported(FileMarkedAsImportedEvent e)
        {
            // These handlers read the import tags directly and ignore the event when import
            // syncing is disabled. The first matching tag handles the event.
            if (_ImportFiles != null && e.TenantUniqueId == _ImportFiles.TenantUniqueId && e.ProjectId == _ImportFiles.ProjectId && e.TagId == _ImportFiles.TagId)
            {
                _ImportFiles.OnFileMarkedAsImported(e);
                return;
            }

            if (_VisualizationToolsFiles != null && e.TenantUniqueId == _VisualizationToolsFiles.TenantUniqueId && e.ProjectId == _VisualizationToolsFiles.ProjectId && e.TagId == _VisualizationToolsFiles.TagId)
            {
                _VisualizationToolsFiles.OnFileMarkedAsImported(e);
            }
        }

        private void OnImportedFilesRenamed(ImportedFilesRenamedEvent e)
        {
            // Rename and delete events are matched on MachineControlTagId rather than TagId.
            if (_ImportFiles != null && e.TenantUniqueId == _ImportFiles.TenantUniqueId && e.ProjectId == _ImportFiles.ProjectId && e.MachineControlTagId == _ImportFiles.TagId)
            {
                _ImportFiles.OnImportedFilesRenamed(e);
                return;
            }

            if (_VisualizationToolsFiles != null && e.TenantUniqueId == _VisualizationToolsFiles.TenantUniqueId && e.ProjectId == _VisualizationToolsFiles.ProjectId && e.MachineControlTagId == _VisualizationToolsFiles.TagId)
            {
                _VisualizationToolsFiles.OnImportedFilesRenamed(e);
            }
        }

        private void OnImportedFileDeleted(ImportedFileDeletedEvent e)
        {
            if (_ImportFiles != null && e.TenantUniqueId == _ImportFiles.TenantUniqueId && e.ProjectId == _ImportFiles.ProjectId && e.MachineControlTagId == _ImportFiles.TagId)
            {
                _ImportFiles.OnImportedFileDeleted(e);
                return;
            }

            if (_VisualizationToolsFiles != null && e.TenantUniqueId == _VisualizationToolsFiles.TenantUniqueId && e.ProjectId == _VisualizationToolsFiles.ProjectId && e.MachineControlTagId == _VisualizationToolsFiles.TagId)
            {
                _VisualizationToolsFiles.OnImportedFileDeleted(e);
            }
        }


        private  void OnWorkflowStatusChanged(WorkflowStatusChangedEvent e)
        {
            lock(WorkFlows)
            {
                WorkFlows[e.WorkflowId] = new ModelUpdateStatus
                {
                    status = (WorkflowStatus)Enum.Parse(typeof(WorkflowStatus), e.Status),
                    filesProcessingStatuses = e.FilesProcessingStatuses.ConvertAll((file) => new FileUpdateStatus { fileId = file.FileId, status = (WorkflowStatus)Enum.Parse(typeof(WorkflowStatus), file.Status)})
                };
            }
        }






        /// <summary>
        /// Allows searching for files and includes with a search filter mechanismn.
        /// </summary>
        public bool StartDirectoryModelUi(TagCategory category, IncludeFolderFormType includeFolderFormType, string header, string userId)
        {
            try
            {
                // First throws when no read-write tag has the requested category, for example for
                // an import category. The exception is logged and rethrown.
                CldTag theTag = _readWriteTags.First(tagIter => tagIter.TagCategory == category);

                List<User> users = null;
                if (includeFolderFormType == IncludeFolderFormType.IncludeFoldersForUsers)
                { 
                    users = this.ProjectsWorker.GetUsersInProject(theTag.ProjectId, out var rc);
                }

                return theTag.StartDirectoryModelUi(includeFolderFormType, header, userId, users, OnStatusEvent, OnProgressEvent, OnHelpEvent, SignalR);

            }
            catch (Exception ex)
            {
                Logger.Error("StartDirectoryModelUi error: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Adds a new "defined" include folder if the folder is already in the sync.
        /// The defined include folder, is the ones that the user can see and use directly.
        /// </summary>
        /// <param name="includeFolder"></param>
        public void AddIncludeFolderPromptIfNew(string includeFolder)
        {
            _ProjectFiles.AddIncludeFolderPromptIfNew(includeFolder, OnStatusEvent, SignalR);
        }

        /// <summary>
        /// Clears the state in the client on the user's machine.
        /// </summary>
        public void CloseProject()
        {
            foreach (var tag in this.Tags)
            {
                tag.CloseProject();
            }
            SignalR?.ClearTagSubscriptions();
            // Telemetry partition and project are reset to empty strings after every tag is closed
            // and the SignalR subscriptions are cleared.
            Telemetry.SetPartition("");
            Telemetry.SetProject("");
        }


        /// <summary>
        /// Saves the local sync folder tracking file on the user's machine
        /// </summary>
        /// <param name="boOnlyIfChanges">Flag whether we save only when a file has actually changed. Used by the app when a file is uploaded.</param>
        public void SaveLocalCache(bool boOnlyIfChanges)
        {
            _ProjectFiles.SaveLocalCache(boOnlyIfChanges);
        }


        /// <summary>
        /// Syncs the user's project files partition with tag.
        /// </summary>
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <param name="wildCardFilter">Not used.</param>
        /// <param name="fileNameList">List of file names to download.</param>
        /// <returns>True if successful.</returns>
        public bool DownSyncProjectFiles(out int responsecode, List<string> wildCardFilter, List<string> fileNameList)
        {
            try
            {
                // Setting this flag signals the background loop's current sync to stand down while
                // the foreground download runs. The loop clears it again before its next sync.
                ProjectFiles.ExitworkInBackroundThread = true;
                return _ProjectFiles.DownSyncFiles(OnProgressEvent, OnStatusEvent, out responsecode, wildCardFilter, fileNameList, SignalR, false);
            }
            catch (Exception ex)
            {
                Logger.Error("Error downloading project files: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Syncs the user's directory files partition with tag.
        /// </summary>
        /// <param name="responsecode">The responsecode from the https call.</param>
        /// <param name="wildCardFilter">Not used.</param>
        /// <param name="fileNameList">List of file names to download.</param>
        /// <returns>True if successful.</returns>
        public bool DownSyncUserDirectoryFiles(out int responsecode, List<string> wildCardFilter, List<string> fileNameList)
        {
            try
            {
                UserDirFiles.ExitworkInBackroundThread = true;
                return _UserDirFiles.DownSyncFiles(OnProgressEvent, OnStatusEvent, out responsecode, wildCardFilter, fileNameList, SignalR, false);
            }
            catch (Exception ex)
            {
                Logger.Error("Error downloading user directory files: ", ex);
                throw;
            }
        }




        /// <summary>
        /// Uploads file and subscribes to changes in the file.
        /// </summary>
        /// <param name="filePath">Path of file to upload.</param>
        /// <param name="responsecode">The responsecode from the https call.</param>
        public FileWithMetaData UploadFile(string filePath, out int responsecode)
        {
            responsecode = 0;
            var tag = GetTagFromFileName(filePath);
            if (tag == null)
                throw new Exception("Did not find tag");

            return tag.UploadFileVersionedWithSync(filePath, OnStatusEvent, SignalR, out responsecode);
        }

        /// <summary>
        /// Returns status of file in the backend
        /// is it locked by me, somebody else or is it unlocked.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="lockedby"></param>
        /// <param name="lockTimeStamp"></param>
        /// <returns></returns>
        public LockStatus GetLockStatus(string filePath, out string lockedby, out string lockedbyDisplayName, out string lockedByPrincipalName, out string lockTimeStamp)
        {
            lockedby = "";
            lockedbyDisplayName = "";
            lockedByPrincipalName = "";
            lockTimeStamp = "";
            var tag = GetTagFromFileName(filePath);
            // A path outside every sync root gives NotInProject, with all out strings empty.
            return tag?.GetLockStatus(filePath, out lockedby, out lockedbyDisplayName, out lockedByPrincipalName, out lockTimeStamp) ?? LockStatus.NotInProject;
        }

        public LockStatus GetLockStatus(FileWithMetaData fileWithMetadata, string filePath, out string lockedby, out string lockedbyDisplayName, out string lockedByPrincipalName, out string lockTimeStamp)
        {
            lockedby = "";
            lockedbyDisplayName = "";
            lockedByPrincipalName = "";
            lockTimeStamp = "";
            var tag = GetTagFromFileName(filePath);
            return tag?.GetLockStatus(fileWithMetadata, filePath, out lockedby, out lockedbyDisplayName, out lockedByPrincipalName, out lockTimeStamp) ?? LockStatus.NotInProject;
        }

        /// <summary>
        /// Used for uploading a new file to the remote project
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="responsecode"></param>
        /// <returns></returns>
        public FileWithMetaData UploadFileUnversioned(string filePath, out int responsecode)
        {
            return _ProjectFiles.UploadFileUnversioned(filePath, OnStatusEvent, SignalR, out responsecode);
        }

        /// <summary>
        /// Get a list of paths for which an exception has been thrown during uploading which is caused by PathTooLongException.
        /// The list should automatically have the exception removed by the file picker ui which is the only way to get this list
        /// </summary>
        public List<string> GetPathTooLongExceptions()
        {
            return ReadWriteTags.SelectMany(tag => tag.GetPathTooLongExceptions()).ToList();
        }

        /// <summary>
        /// Gets the down sync file exceptions.
        /// </summary>
        /// <returns></returns>
        public List<string> GetDownSyncFileExceptions()
        {
            return ReadWriteTags.SelectMany(tag => tag.GetDownSyncFileExceptions()).ToList();
        }

        public Project GetProjectFilesPartitionTaggedOrNot(out int responsecode)
        {
            // Without a partition tag id, the whole project's file list is fetched. Otherwise only
            // the partition-tagged files are.
            if (string.IsNullOrEmpty(_ProjectFiles.TagId))
            {
                return _dataApiProject.GetProjectFiles(_ProjectFiles.ProjectId, out responsecode);
            }
            else
            {
                return _dataApiProject.GetProjectFilesPartitionTagged(_ProjectFiles.ProjectId, _ProjectFiles.TagId, out responsecode);
            }
        }

        public void UnLockFileUnversioned(FileWithMetaData unlockThisFile, out int responsecode)
        {
            _ProjectFiles.UnlockFileUnversioned(unlockThisFile, out responsecode);
        }

        public void DownloadFile(string fullPathToFile, FileWithMetaData someRemoteFile, FileWithMetaData someLocalFile, out int responsecode)
        {
            _ProjectFiles.DownloadFile(
            fullPathToFile, // Only used to find if its in this project files directory
            someRemoteFile,// remote > local
            someLocalFile,// remote  == local
            SignalR,
            out responsecode);
        }

        public NvdbContract GetNvdbProject(out int responsecode)
        {
            return _dataApiProject.GetNvdbProject(out responsecode);
        }

        public NvdbContracts GetNvdbProjects(out int responsecode)
        {
            return _dataApiProject.GetNvdbProjects(out responsecode);
        }

        public NvdbUserToken GetNvdbUserToken(out int responsecode)
        {
            return _dataApiProject.GetNvdbUserToken(out responsecode);
        }

        /// <summary>
        /// Sets the download filters, the internal terrainpower structure should not include all files like some old data from the 2.3 release that is to be considered as is.
        /// Because we cannot break the server contract with on premise internal tools.
        /// </summary>
        /// <param name="projectFileFilter"></param>
        /// <param name="userDirFilter"></param>
		/// <param name="importFileFilter">Filter used for downloading as-built files</param>
        /// 
        public void SetDownloadFilters(List<string> projectFileFilter, List<string> userDirFilter, List<string> importFileFilter)
        {
            _ProjectFiles.DownloadFilter = projectFileFilter;
            _UserDirFiles.DownloadFilter = userDirFilter;
            if (_ImportFiles != null)
                _ImportFiles.DownloadFilter = importFileFilter;
            if (_VisualizationToolsFiles != null)
                _VisualizationToolsFiles.DownloadFilter = importFileFilter;
        }

        public void SetDirectoryIgnoreFilter(List<string> wildCardFilter)
        {
            foreach (var tag in Tags)
            {
                tag.DirectoryIgnoreFilter = wildCardFilter;
            }
        }

        public void SetFileIgnoreFilter(List<string> wildCardFilter)
        {
            foreach (var tag in Tags)
            {
                tag.FileIgnoreFilter = wildCardFilter;
            }
        }


        public string NotifyOnlineViewer2dModelUpdate(List<string> files, int epsgId, string description,string logicalId, out int responsecode)
        {
            var workflowId = _ProjectFiles.NotifyOnlineViewer2dModelUpdate(files, epsgId, description, logicalId, out responsecode).updateId;
            // Workflows are only tracked and subscribed to while SignalR is connected. Otherwise
            // GetWorkflowStatus always asks the REST API.
            if (SignalR?.ConnectionState == Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected)
            {
                SignalR.SubscribeToWorkFlow(ProjectFiles.TenantUniqueId, ProjectFiles.ProjectId, workflowId);
                lock (WorkFlows)
                {
                    // The entry is seeded with the current status, because an event may have fired
                    // before the subscription started. This request overwrites responsecode.
                    WorkFlows[workflowId] = _dataApiProject.GetWorkflowStatus(workflowId, out responsecode);
                }
            }
            return workflowId;
        }

        public ModelUpdateStatus GetWorkflowStatus(string workflowId, out int responsecode)
        {
            lock (WorkFlows)
            {
                // The cached entry is used only while connected. After a disconnect it may have
                // missed updates, so the REST API is asked instead.
                if (SignalR?.ConnectionState != Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected
                    || !WorkFlows.ContainsKey(workflowId))
                {
                    return _dataApiProject.GetWorkflowStatus(workflowId, out responsecode);
                }
                responsecode = 200;
                return WorkFlows[workflowId];
            }
        }

        public void NotifyOnlineViewer3dModelUpdate(List<string> files, int epsgId, string description, string logicalId , double offsetX, double offsetY, out int responsecode)
        {
            _ProjectFiles.NotifyOnlineViewer3dModelUpdate(files, epsgId, description, logicalId, offsetX, offsetY, out responsecode);
        }

        public ProjectMetadata GetProjectMetadata(out int responsecode)
        {
            return _dataApiProject.GetProjectMetadata(out responsecode);
        }

        public InfoForDownloadCopy GetInfoForDownloadCopy(string projectId, string partitionId, out int responsecode)
        {
            var project = _dataApiProject.GetProjectFilesPartitionTagged(projectId, partitionId, out responsecode);
            var size = project.files.Select(file => file.metadata.contentSize).Sum();
            // The local size is the remote total plus the summed local sizes. A null sum of the
            // nullable local sizes counts as 0.
            var localSize = (project.files.Select(file => file.metadata.contentSizeLocal).Sum() ?? 0) + size;
            var totalFiles = project.files.Count;
            // A file counts as locked when lockedBy is non-empty, whoever holds the lock.
            var totalLockedFiles = project.files.Where(file => !string.IsNullOrEmpty(file.lockedBy)).Count();
            return new InfoForDownloadCopy(localSize, totalFiles, totalLockedFiles);
        }

        public bool AnyMeasurementsExistsForFile(string fileName, out int responsecode)
        {
            FileWithMetaData file = FindFileInRemoteProject(fileName);
            if (file == null)
            {
                responsecode = 404;
                return false;
            }

            return ProjectsWorker.AnyMeasurementsExistsForFileId(ProjectFiles.ProjectId, file.metadata.id, out responsecode);
        }

        public bool AnyMeasurementsExistsForFile(string fileName, string internalFileId, out int responsecode)
        {
            FileWithMetaData file = FindFileInRemoteProject(fileName);
            if (file == null)
            {
                responsecode = 404;
                return false;
            }
            return ProjectsWorker.AnyMeasurementsExistsForFileId(ProjectFiles.ProjectId,file.metadata.id, internalFileId, out responsecode);
        }

        public void Logout()
        {
            // The cache task is cancelled and awaited first, so a fetch still running cannot
            // write a list back after logout.
            AbortProjectsAndPartitionTask();
            m_cachedTenants = null;
            m_cachedProjects = null;
            m_cachedPartitions = null;
            m_cachedUserDirs = null;
            // The loop is stopped before the APIs log out, so it does not sync with cleared
            // credentials.
            StopBackgroundTasks();
            _dataApiProject.Logout();
            _dataApiUserDir.Logout();
            _dataApiAsBuilt?.Logout();
            _dataApiAsBuiltVT?.Logout();
        }


        /// <summary>
        /// Sync the local user project files structures with the tag
        /// </summary>
        /// 
        private Task SyncTagsAsync()
        {
            int responsecode = 0;

            while (true)
            {
                // Cancellation is checked once per pass, so StopBackgroundTasks can wait for up to
                // one full sync pass plus the current wait before the task ends.
                _tokenSourceSync.Token.ThrowIfCancellationRequested();

                // Any exception from one pass is logged and swallowed so the loop keeps running;
                // only cancellation, thrown at the top of the loop, ends the task.
                try
                {
                    if (ProjectsWorker != null && !ProjectsWorker.ServiceAvailable())
                    {
                        ProjectsWorker.UpdateConnectionStatus(ref responsecode);
                    }

                    if (_ProjectFiles != null && !_ProjectFiles.ServiceAvailable())
                    {
                        // notify server online status
                        _ProjectFiles.UpdateConnectionStatus(out int projectResponsecode);
                        // The status is read again after UpdateConnectionStatus, so listeners get
                        // the refreshed state, 200 or 500, together with the base URL.
                        OnStatusEvent?.Invoke(StatusEventType.ConnectionStatus, _ProjectFiles.ServiceAvailable() ? 200 : 500,
                            ProjectFiles.BaseUrl);
                    }

                    // This runs on every pass, so a dropped SignalR connection is re-established
                    // within about 15 seconds.
                    SignalR?.EnsureConnected();

                    if (_ProjectFiles != null && _ProjectFiles.Dowork)
                    {
                        try
                        {
                            // Dowork_is_syncing is set before the service check and cleared in
                            // finally, so it is reset even when SyncFiles throws or the service is
                            // down.
                            _ProjectFiles.Dowork_is_syncing = true;
                            if (_ProjectFiles.ServiceAvailable())
                            {
                                // The flag is cleared before each background sync.
                                // DownSyncProjectFiles sets it to true, which lets a foreground
                                // download ask this loop to stand down.
                                _ProjectFiles.ExitworkInBackroundThread = false; // Reset flag before sync
                                _ProjectFiles.SyncFiles(OnStatusEvent, SignalR);
                            }

                            // tell listeners that connection status, this has to be refined with the online status checking when connection is lost
                            OnStatusEvent?.Invoke(StatusEventType.ConnectionStatus, _ProjectFiles.ServiceAvailable() ? 200 : 500, ProjectFiles.BaseUrl);

                            OnStatusEvent?.Invoke(StatusEventType.HandlePendingTasks, 200, "");
                        }
                        finally
                        {
                            _ProjectFiles.Dowork_is_syncing = false;
                        }
                    }

                    if (_UserDirFiles != null && _UserDirFiles.Dowork)
                    {
                        try
                        {
                            _UserDirFiles.Dowork_is_syncing = true;
                            // The user directory checks availability on its own CldApi instance.
                            // Each tag category can therefore be offline independently of the
                            // project files.
                            if (_dataApiUserDir.ServiceAvailable())
                            {
                                _UserDirFiles.ExitworkInBackroundThread = false; // Reset flag before sync
                                _UserDirFiles.SyncFiles(OnStatusEvent, SignalR);
                            }
                        }
                        finally
                        {
                            _UserDirFiles.Dowork_is_syncing = false;
                        }
                    }

                    // The setting is checked again here as well as in the constructor. When it is
                    // off, the import tags are null anyway, so this block is skipped twice over.
                    if (Settings.Default.enableImportExportSyncing)
                    {
                        if (_ImportFiles != null && _ImportFiles.Dowork)
                        {
                            try
                            {
                                _ImportFiles.Dowork_is_syncing = true;
                                // Import tags only sync when IsActive. InitializeImportFiles
                                // returns early without setting them up if the server has no
                                // matching tag.
                                if (_dataApiAsBuilt.ServiceAvailable() && _ImportFiles.IsActive)
                                {
                                    _ImportFiles.ExitworkInBackroundThread = false; // Reset flag before sync
                                    _ImportFiles.SyncAsBuiltFiles(OnStatusEvent, SignalR);
                                }
                            }
                            finally
                            {
                                _ImportFiles.Dowork_is_syncing = false;
                            }
                        }

                        if (_VisualizationToolsFiles != null && _VisualizationToolsFiles.Dowork)
                        {
                            try
                            {
                                _VisualizationToolsFiles.Dowork_is_syncing = true;
                                if (_dataApiAsBuiltVT.ServiceAvailable() && _VisualizationToolsFiles.IsActive)
                                {
                                    _VisualizationToolsFiles.ExitworkInBackroundThread = false; // Reset flag before sync
                                    _VisualizationToolsFiles.SyncAsBuiltFiles(OnStatusEvent, SignalR);
                                }
                            }
                            finally
                            {
                                _VisualizationToolsFiles.Dowork_is_syncing = false;
                            }
                        }
                    }

                    // Periodically attempt to sync ..mostly in order to detect new server files. Local file system changes are picked up immediatly (FileSystemWatch)
                }
                catch (Exception ex)
                {
                    Logger.Error("TaskSync", ex);
                }

                // wait 15 seconds to check for background stuff.
                _tokenSourceSync.Token.WaitHandle.WaitOne(TimeSpan.FromSeconds(15));
            }
        }

    }
}
