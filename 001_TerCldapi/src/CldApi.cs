using Microsoft.Azure.Storage.DataMovement;
using Microsoft.AspNetCore.SignalR.Client;
using Polly;
using FastRsync.Core;
using FastRsync.Delta;
using FastRsync.Diagnostics;
using FastRsync.Hash;
using FastRsync.Signature;
using Gardalor.Contractor.Gemini.Models.Api.Client.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using TerCldapi.FilesystemUtilities;
using TerCldapi.Utils;
using TerCldapi.ApiModels;
using TerCldapi.Exceptions;
using TerProAdmModule;
using TerProAdmModule.Utils;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib;
using RestSharp;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

namespace TerCldapi
{
    /// <summary>
    /// Provides access to the Cloud API.
    /// </summary>
    public class CldApi : BaseApi
    {

        /// <summary>
        /// App endpoint for all tags (that user has access to).
        /// </summary>
        private const string AllAccessibleTagsUriTemplate = "{tenantId}/tags";

        /// <summary>
        /// Api endpoint to request blobs (over multiple projects).
        /// </summary>
        private const string BlobsUriTemplate = "{tenantId}/projects/{projectId}/blobs/new/multiple";
        
        /// <summary>
        /// Api endpoint to download metadata of file with given id.
        /// </summary>
        private const string DownloadMetadataUriTemplate = "{tenantId}/projects/{projectId}/files/{fileId}/metadata";

        /// <summary>
        /// Api endpoint to request blob url to download file with given id.
        /// </summary>
        private const string DownloadDataUriTemplate = "{tenantId}/projects/{projectId}/files/{fileId}/data";

        /// <summary>
        /// Api endpoint to fetch rsync diff for file with given id (deprecated).
        /// </summary>
        private const string DownloadPatchUriTemplate = "{tenantId}/projects/{projectId}/files/{fileId}/patch";

        /// <summary>
        /// Api endpoint to schedule job to deduce rsync diff from file on server by passed signature.
        /// </summary>
        private const string DownloadScheduleUriTemplate = "{tenantId}/projects/{projectId}/files/data/schedule";


        /// <summary>
        /// Api endpoint to create empty files and synchronize their ids with cloud.
        /// </summary>
        private const string FilesUriTemplate = "{tenantId}/projects/{projectId}/files";

        private const string FilesEmptyUriTemplate = "{tenantId}/projects/{projectId}/files/empty";

        private const string FilesRenameUriTemplate = "{tenantId}/projects/{projectId}/files/rename";
        /// <summary>
        /// Api endpoint to delete file with given id.
        /// </summary>
        private const string FilesDeleteUriTemplate = "{tenantId}/projects/{projectId}/files/{fileId}";

        /// <summary>
        /// Api endpoint to request status of rsync diff job with given id.
        /// </summary>
        private const string JobsUriTemplate = "{tenantId}/projects/{projectId}/jobs/{jobId}";


        /// <summary>
        /// Api endpoint to lock files with path and name.
        /// </summary>
        private const string LocksLockUriTemplate = "{tenantId}/projects/{projectId}/files/lock";

        private const string LocksLockUnversionedUriTemplate = "{tenantId}/projects/{projectId}/files/lock/unversioned";

        /// <summary>
        /// Api endpoint to unlock files with given ids.
        /// </summary>
        private const string LocksUnlockUriTemplate = "{tenantId}/projects/{projectId}/files/unlock";

        /// <summary>
        /// Api endpoint to unlock files with given ids.
        /// </summary>
        private const string LocksUnlockForceUriTemplate = "{tenantId}/projects/{projectId}/files/unlock/force";


        /// <summary>
        /// Api endpoint to fetch metadata (vendor, files, etc.) of projects in tenant.
        /// </summary>
        private const string ProjectsUriTemplate = "{tenantId}/projects";

        /// <summary>
        /// Api endpoint to fetch metadata (files, etc.) of project with given id.
        /// </summary>
        private const string ProjectsProjectUriTemplate = "{tenantId}/projects/{projectId}";

        /// <summary>
        /// Api endpoint to fetch metadata (vendor, etc.) of project with given id.
        /// </summary>
        private const string ProjectsProjectMetadataUriTemplate = "{tenantId}/projects/{projectId}/metadata";

        /// <summary>
        /// Api endpoint to fetch metadata (files) of project tagged by partition.
        /// </summary>
        private const string ProjectsProjectTagUriTemplate = "{tenantId}/projects/{projectId}/files/tagged/{tagId}";


        /// <summary>
        /// Api endpoint to update a file on cloud.
        /// </summary>
        private const string UpdateUriTemplate = "{tenantId}/projects/{projectId}/files/update";

        /// <summary>
        /// Api endpoint to schedule rsync diff.
        /// </summary>
        private const string UpdateScheduleUriTemplate = "{tenantId}/projects/{projectId}/files/update/schedule";




        /// <summary>
        /// Api endpoint to fetch tags for project with given id.
        /// </summary>
        private const string TagsUriTemplate = "{tenantId}/projects/{projectId}/tags";

        /// <summary>
        /// Api endpoint to fetch tags for project with given id.
        /// </summary>
        private const string TagInfoUriTemplate = "{tenantId}/projects/{projectId}/tags/{tagId}";

        /// <summary>
        /// Api endpoint to create a tag for project with given id. Also to delete and fetch info about the tag.
        /// </summary>
        private const string TagsIDUriTemplate = "{tenantId}/projects/{projectId}/tags/{id}";

        /// <summary>
        /// Api endpoint to tag files with a project tag.
        /// </summary>
        private const string TagsTagUriTemplate = "{tenantId}/projects/{projectId}/tags/{id}/files";

        /// <summary>
        /// Api endpoint to untag files with a project tag.
        /// </summary>
        private const string TagsUnTagUriTemplate = "{tenantId}/projects/{projectId}/tags/{id}/files/untag";



        /// <summary>
        /// Api endpoint to retreive full uploadhistory for a file
        /// </summary>
        private const string FileHistoryUriTemplate = "{tenantId}/projects/{projectId}/history/{fileId}";

        /// <summary>
        /// Api endpoint to retreive download url for revision.
        /// </summary>
        private const string FileHistoryRevUriTemplate = "{tenantId}/projects/{projectId}/history/{fileId}/{rev}/data";



        /// <summary>
        /// Api endpoint to to notify a 2d model update.
        /// </summary>
        private const string NotifyOnlineViewer2dModelUpdateUriTemplate = "{tenantId}/projects/{projectId}/models/2d/update/schedule";

        /// <summary>
        /// Api endpoint to to notify a 3d model update.
        /// </summary>
        private const string NotifyOnlineViewer3dModelUpdateUriTemplate = "{tenantId}/projects/{projectId}/models/3d";

        /// <summary>
        /// Api endpoint to get information for nvdb project
        /// </summary>
        private const string NvdbProjectUriTemplate = "{tenantId}/projects/{projectId}/nvdb";

        /// <summary>
        /// Api endpoint to get complete list of nvdb projects
        /// </summary>
        private const string NvdbProjectsUriTemplate = "{tenantId}/projects/{projectId}/nvdbs";

        /// <summary>
        /// App endpoint to fetch Nvdb user access token.
        /// </summary>
        private const string NvdbUserTokenUriTemplate = "{tenantId}/user/nvdb/accesstoken";

        /// <summary>
        /// App endpoint to fetch status for search/update workflow
        /// </summary>
        private const string WorkflowsUriTemplate = "{tenantId}/projects/{projectId}/workflows/{workflowId}";

        /// <summary>
        /// Api endpoint to mark a import is complete
        /// </summary>
        private const string MarkAsImportedUriTemplate = "{tenantId}/projects/{projectId}/files/{fileId}/markasimported";

        /// <summary>
         /// Url template for file in a project
         /// </summary>
        private const string ProjectFileInWebAppQueryTemplate = "?tenant={tenantId}#/projects/{projectId}/administration/models/{tagId}/versions/{fileId}";

        /// <summary>
        /// Url template for file in tenant directory
        /// </summary>
        private const string UserDirFileInWebAppQueryTemplate = "?tenant={tenantId}#/tenant/administration/shared-data/{tagId}/versions/{fileId}";
        
        /// <summary>
        /// Used only for case-insensitive prefix comparison of paths.
        /// </summary>
        private static CultureInfo m_cultureinfo = new CultureInfo("nb-NO");

        public static readonly string GmiConnectedFolder = ".GC";

        /// <summary>
        /// extension for signature files
        /// </summary>
        public static readonly string SignatureExtension = ".sig";

        /// <summary>
        /// extension for temp files
        /// </summary>
        public static readonly string TempExtension = ".tmp";

        /// <summary>
        /// extension for patch files (to be deleted after patch is applied)
        /// </summary>
        public static readonly string PatchExtension = ".patch";

        /// <summary>
        /// extension for gzip files
        /// </summary>
        public static readonly string GZipExtension = ".gz";

        /// <summary>
        /// file upload progress
        /// </summary>
        public ConcurrentDictionary<string, FileProgress> FilesInUpload { get; private set; } = new ConcurrentDictionary<string, FileProgress>(StringComparer.CurrentCultureIgnoreCase);
        
        /// <summary>
        /// file download progress
        /// </summary>
        public ConcurrentDictionary<string, FileProgress> FilesInDownload { get; private set; } = new ConcurrentDictionary<string, FileProgress>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// ProjectId
        /// </summary>
        public string ProjectId { get; private set; }

        /// <summary>
        /// TagId
        /// </summary>
        public string TagId { get; private set; }

        public CldApi(string baseUrl) : base(baseUrl, "2.0")
        {
        }

        public void AppendFileTransferToLog(string text1, FileWithMetaData file, int responsecode)
        {
            ValroLor.Logger.InfoFormat("File Transfer: {0}, File: {1}, Id: {2}, Md5: {3}, Rev: {4}, Size: {5}, Code={6}", text1, Path.Combine(file.metadata.path, file.metadata.name), file.metadata.id, file.metadata.md5, file.metadata.rev, file.metadata.contentSize, responsecode);
        }

        /// <summary>
        /// Convenience method to constuct appropriate URL depending on whether this is a project or user specific query.
        /// </summary>
        /// <param name="request">Request currently being constructed.</param>
        /// <param name="projectId">ProjectId to add to url.</param>
        public void AddProjectIdToUrl(RestRequest request, string projectId)
        {
            // The tenant directory is addressed as "global" in place of "projects/{projectId}".
            // For example, "{tenantId}/projects/{projectId}/files" becomes
            // "{tenantId}/global/files".
            if (projectId == GlobalProjectId)
            {
                // Special case when we are accessing the Tenant directory. This directory is not a project, so Gemini WebApi uses a special shorthand for project id, which is "global"
                request.Resource = request.Resource.Replace("projects/{projectId}", "global");
            }
            else
            {
                base.AddUrlSegment(request, "projectId", projectId);
            }
        }

        /// <summary>
        /// Should be used to change the tenant uid from tools
        /// </summary>
        /// <param name="tenantUniqueId">TenantUniqueId to set</param>
        public void SetTenantUniqueId(string tenantUniqueId)
        {
            TenantUniqueId = tenantUniqueId;
        }

        /// <summary>
        /// Update ProjectId
        /// </summary>
        /// <param name="projectId">New ProjectId</param>
        public void SetProjectId(string projectId)
        {
            ProjectId = projectId;
        }

        /// <summary>
        /// Update TagId
        /// </summary>
        /// <param name="tagId">New TagId</param>
        public void SetTagId(string tagId)
        {
            TagId = tagId;
        }

        /// <summary>
        /// A path counts as too long when it exceeds 246 characters, or when its folder part
        /// exceeds 243.
        /// </summary>
        public static bool IsFilePathTooLong(string fullPathToFile)
        {
            if (fullPathToFile.Length > 246)
            {
                return true;
            }

            if (Path.GetDirectoryName(fullPathToFile).Length > 243)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the filename to the list used to report file upload progress.
        /// </summary>
        /// <param name="fileName">Full pathname to the file being uploaded.</param>
        /// <param name="stream">Stream for the file being uploaded.</param>
        /// <returns>Reference to the Progress object set up for this upload. This should be passed to the actual upload.</returns>
        private Progress<TransferStatus> AddToUploadProgress(string fileName, FileStream stream)
        {
            // TryAdd keeps an existing entry when the same path is already tracked.
            FilesInUpload.TryAdd(fileName, new FileProgress());
            return new Progress<TransferStatus>(e =>
            {
                // Errors are sent to telemetry and swallowed so a progress report can never fail
                // the transfer.
                try
                {
                    if (FilesInUpload.TryGetValue(fileName, out FileProgress progress))
                    {
                        progress.UpdateProgress(e, stream);
                    }
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException("AddToUploadProgress", ex);
                }
            });
        }

        /// <summary>
        /// Adds the filename to the list used to report file download progress.
        /// </summary>
        /// <param name="fileName">Full pathname to the file being downloaded.</param>
        /// <param name="stream">Stream for the file being downloaded.</param>
        /// <returns>Reference to the Progress object set up for this download. This should be passed to the actual download.</returns>
        private Progress<TransferStatus> AddToDownloadProgress(string fileName, FileStream stream)
        {
            // Same rules as the upload variant.
            FilesInDownload.TryAdd(fileName, new FileProgress());
            return new Progress<TransferStatus>(e =>
            {
                try
                {
                    if (FilesInDownload.TryGetValue(fileName, out FileProgress progress))
                    {
                        progress.UpdateProgress(e, stream);
                    }
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException("AddToDownloadProgress", ex);
                }
            });
        }

        /// <summary>
        /// Removes the filename from the list used to report file upload progress.
        /// </summary>
        /// <param name="fileName">Full pathname to the file being uploaded.</param>
        private void RemoveFromUploadProgress(string fileName)
        {
            FilesInUpload.TryRemove(fileName, out _);
        }

        /// <summary>
        /// Removes the filename from the list used to report file download progress.
        /// </summary>
        /// <param name="fileName">Full pathname to the file being downloaded.</param>
        private void RemoveFromDownloadProgress(string fileName)
        {
            FilesInDownload.TryRemove(fileName, out _);
        }

        public static string ComputeMd5HashOfFile(string pathToFile)
        {
            using (var readFile = File.OpenRead(pathToFile))
            {
                using (var md5 = MD5.Create())
                {
                    return Convert.ToBase64String(md5.ComputeHash(readFile));
                }
            }
        }

        public static string ComputeMd5HashOfFile(FileStream readFile)
        {
            // Rewinds first so the hash always covers the whole stream; the result is Base64.
            readFile.Seek(0, SeekOrigin.Begin);
            using (var md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(readFile));
            }
        }

        /// <summary>
        /// The timeout grows linearly with file size: base setting plus size in MB times the per-MB
        /// download offset.
        /// </summary>
        public TimeSpan maxWaitTimeForDownloadPatch(long fileSize)
        {
            TimeSpan maxWaitTime = Properties.Settings.Default.patchJobMaxWaitingTimeBase;
            long downloadWaitingTimePerMB = Properties.Settings.Default.patchJobDownloadWaitingTimeOffsetPerMegaByteMilliSec;

            // The divisor is 1024 × 1024 bytes. For example, a 10 MiB file with 200 ms per MB adds
            // 2 s to the base time.
            double fileSizeMB = fileSize / 1.048576e+6;
            maxWaitTime += TimeSpan.FromMilliseconds(fileSizeMB * downloadWaitingTimePerMB);
            return maxWaitTime;
        }

        /// <summary>
        /// Same formula as the download variant, using the upload per-MB offset. UploadPatch passes
        /// the size of the file actually sent, which is compressed when compression is on.
        /// </summary>
        public TimeSpan maxWaitTimeForUploadPatch(long fileSize)
        {
            TimeSpan maxWaitTime = Properties.Settings.Default.patchJobMaxWaitingTimeBase;
            long uploadWaitingTimePerMB = Properties.Settings.Default.patchJobUploadWaitingTimeOffsetPerMegaByteMilliSec;

            double fileSizeMB = fileSize / 1.048576e+6;
            maxWaitTime += TimeSpan.FromMilliseconds(fileSizeMB * uploadWaitingTimePerMB);
            return maxWaitTime;
        }

        PatchJobsData ToJobData(JobStatusChangedEvent e)
        {
            PatchJobsData jobData = new PatchJobsData();

            PatchJobStatus status;
            // An unrecognised status leaves the default enum value in jobData.
            if (Enum.TryParse(e.Status, out status))
            {
                jobData.status = status;
            }

            jobData.blobUrl = e.BlobUrl;

            // Without metadata only status and blob URL are filled. Missing timestamps become
            // default(DateTime).
            if (e.Metadata != null)
            {
                jobData.metadata = new ExtendedMetadata()
                {
                    id = e.Metadata.Id,
                    path = e.Metadata.Path,
                    name = e.Metadata.Name,
                    rev = e.Metadata.Rev,
                    contentSize = e.Metadata.ContentSize,
                    contentSizeLocal = e.Metadata.ContentSizeLocal,
                    isCompressed = e.Metadata.IsCompressed,
                    md5 = e.Metadata.Md5,
                    md5Local = e.Metadata.Md5Local,
                    unitType = e.Metadata.UnitType,
                    unitName = e.Metadata.UnitName,
                    vendor = e.Metadata.Vendor,
                    vendorFileId = e.Metadata.VendorFileId,
                    lockedBy = e.Metadata.LockedBy,
                    lockedByDisplayName = e.Metadata.LockedByDisplayName,
                    lockedByPrincipalName = e.Metadata.LockedByPrincipalName,
                    lockTimestamp = e.Metadata.LockTimestamp ?? default,
                    createdBy = e.Metadata.CreatedBy,
                    createdByDisplayName = e.Metadata.CreatedByDisplayName,
                    createdByPrincipalName = e.Metadata.CreatedByPrincipalName,
                    creationTimestamp = e.Metadata.CreationTimestamp ?? default,
                    lastModifiedBy = e.Metadata.LastModifiedBy,
                    lastModifiedByDisplayName = e.Metadata.LastModifiedByDisplayName,
                    lastModifiedByPrincipalName = e.Metadata.LastModifiedByPrincipalName,
                    lastModifiedTimestamp = e.Metadata.LastModifiedTimestamp ?? default,
                    importedBy = e.Metadata.ImportedBy,
                    importedByPrincipalName = e.Metadata.ImportedByPrincipalName,
                    importedByDisplayName = e.Metadata.ImportedByDisplayName,
                    importedToFileId = e.Metadata.ImportedToFileId,
                    importedToFileName = e.Metadata.ImportedToFileName,
                    importedAtTimestamp = e.Metadata.ImportedAtTimestamp?.UtcDateTime ?? default,
                    importedAtLastChangedTimestamp = e.Metadata.ImportedAtLastChangedTimestamp?.UtcDateTime ?? default
                };


            }

            return jobData;
        }
        public PatchJobsData WaitForPatchJobByPolling(string jobId, TimeSpan maxWaitTime, out int responsecode)
        {
            var jobData = GetJobData(jobId, out responsecode);
            TimeSpan pollingTimeInterval = Properties.Settings.Default.patchJobPollingTimeInterval;
            var jobWatch = Stopwatch.StartNew();
            // Polls at the configured interval until a terminal state or the time budget is used
            // up. The budget is checked only between sleeps, so the total can exceed it by up to
            // one interval.
            while (jobWatch.Elapsed < maxWaitTime && jobData.status != PatchJobStatus.Success && jobData.status != PatchJobStatus.Failed)
            {
                Thread.Sleep(pollingTimeInterval);
                jobData = GetJobData(jobId, out responsecode);
            }

            // Timeouts also reach this point, and telemetry records the last seen status.
            if (jobData.status != PatchJobStatus.Success)
            {
                Telemetry.TrackException("WaitForPatchJob", new PatchJobException(jobData.status), responsecode);
            }

            return jobData;
        }

        /// <summary>
        /// Waits for a server patch job to reach Success or Failed, or until maxWaitTime passes. It
        /// listens for SignalR events when connected and falls back to polling otherwise. On any
        /// outcome other than Success the status is reported to telemetry, and the last known job
        /// data is returned.
        /// </summary>
        public PatchJobsData WaitForPatchJob(string jobId, TimeSpan maxWaitTime, SignalRConnection signalR, out int responsecode)
        {
            // A null connection also takes this branch, because the null-conditional makes the
            // comparison true.
            if (signalR?.ConnectionState != HubConnectionState.Connected)
            {
                return WaitForPatchJobByPolling(jobId, maxWaitTime, out responsecode);
            }

            PatchJobsData jobData = null;
            bool gotDisconnected = false;
            var jobWatch = Stopwatch.StartNew();

            using (AutoResetEvent resetEvent = new AutoResetEvent(false))
            {
                // The lock keeps the SignalR callback and the initial status check from
                // interleaving. The callback may fire on another thread as soon as SubscribeToJob
                // is called, so jobData must never be read and replaced at the same time.
                object mutex = new object(); // Doing a lock is for prevent a race condition if SignalR send us a message from a different thread while we are setting up the callback.
                Action<JobStatusChangedEvent> job = e =>
                {
                    // Events for other jobs arrive on the same hub and are ignored.
                    if (e.JobId != jobId)
                    {
                        return;
                    }

                    lock (mutex)
                    {
                        jobData = ToJobData(e);

                        // Only terminal states wake the waiter; Scheduled and InProgress just
                        // update jobData.
                        if (jobData.status == PatchJobStatus.Success || jobData.status == PatchJobStatus.Failed)
                        {
                            resetEvent.Set();
                        }
                    }
                };
                // A dropped connection wakes the waiter early so the remaining time can be spent
                // polling instead of waiting for events that cannot arrive.
                Action<DisconnectEvent> abortJob = e =>
                {
                    gotDisconnected = true;
                    resetEvent.Set();
                };

                signalR.OnJobStatusChanged += job;
                signalR.OnDisconnect += abortJob;

                // The scope guards detach both handlers on every exit path, including exceptions,
                // so the handlers never outlive the wait handle they signal.
                using (Utils.ScopeGuard scopedSignalRJobListener = new Utils.ScopeGuard(() => signalR.OnJobStatusChanged -= job))
                using (Utils.ScopeGuard scopedSignalRDisconnectListener = new Utils.ScopeGuard(() => signalR.OnDisconnect -= abortJob))
                {
                    //FIRST: Subscribe to SignalR events for job.
                    signalR.SubscribeToJob(TenantUniqueId, ProjectId, jobId);

                    //SECOND: Check if job is already done. Peek only if jobData is not set allready by e.g. signalR.
                    lock (mutex)
                    {
                        // If an event already filled jobData between subscribing and taking the
                        // lock, no request is made and the response code is reported as 200.
                        if (jobData != null)
                        {
                            responsecode = (int)HttpStatusCode.OK;
                        }
                        else
                        {
                            // This one-off request covers a job that finished before the
                            // subscription existed, since no event would ever arrive for it.
                            jobData = GetJobData(jobId, out responsecode);
                        }

                        if (jobData.status == PatchJobStatus.Success || jobData.status == PatchJobStatus.Failed)
                        {
                            resetEvent.Set();
                        }
                    }

                    //THIRD: Wait for job to complete.
                    resetEvent.WaitOne(maxWaitTime);
                }
            }

            //FOURTH: Try to fetch until we timeout.
            if (jobData.status != PatchJobStatus.Success && jobData.status != PatchJobStatus.Failed)
            {
                // Polling gets only the unspent part of the budget. For example, 60 s total with
                // 45 s already used leaves 15 s. If the budget is already spent, the polling loop
                // does not run and returns the first status it fetches.
                if (gotDisconnected)
                {
                    return WaitForPatchJobByPolling(jobId, maxWaitTime - jobWatch.Elapsed, out responsecode);
                }

                // A final request after a timeout replaces the event-driven status with the
                // server's current one.
                jobData = GetJobData(jobId, out responsecode);
            }

            if (jobData.status != PatchJobStatus.Success)
            {
                Telemetry.TrackException("WaitForPatchJob", new PatchJobException(jobData.status), responsecode);
            }

            return jobData;
        }




        /// <summary>
        /// Get metadata for the current project.
        /// </summary>
        /// <param name="responsecode"></param>
        /// <returns></returns>
        public ProjectMetadata GetProjectMetadata(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ProjectsProjectMetadataUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            return Execute<ProjectMetadata>(request, out responsecode);
        }

        /// <summary>
        /// Get files for a project (with default etag value).
        /// </summary>
        /// <param name="projectId">ProjectId to fetch</param>
        /// <param name="responsecode">Response code</param>
        /// <returns></returns>
        public Project GetProjectFiles(string projectId, out int responsecode)
        {
            return GetProjectFiles(projectId, null, out responsecode, out _);
        }

        /// <summary>
        /// Get files for a project (with etag value).
        /// </summary>
        /// <param name="projectId">ProjectId to fetch</param>
        /// <param name="etag_in">Etag used to speed up this query</param>
        /// <param name="responsecode">Response code</param>
        /// <param name="etag_out">Output etag used to speed up this query next time</param>
        /// <returns></returns>
        public Project GetProjectFiles(string projectId, string etag_in, out int responsecode, out string etag_out)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ProjectsProjectUriTemplate
            };
            // 304 Not Modified counts as success so an unchanged project is not treated as an
            // error.
            ResponseValidator etagValidator = new ResponseValidator
            {
                Validator = response => response < 300 || response == (int)HttpStatusCode.NotModified
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            // The conditional header is sent only when an earlier etag exists.
            if (!string.IsNullOrEmpty(etag_in))
            {
                request.AddHeader("If-None-Match", etag_in);
            }

            return Execute<Project>(request, out responsecode, out etag_out, etagValidator);
        }

        /// <summary>
        /// Get files for a project that is tagged by partition (with default etag value).
        /// </summary>
        /// <param name="projectId">ProjectId to fetch</param>
        /// <param name="partitionTagId">Id of the partition tag</param>
        /// <param name="responsecode">Response code</param>
        /// <returns></returns>
        public Project GetProjectFilesPartitionTagged(string projectId, string partitionTagId, out int responsecode)
        {
            return GetProjectFilesPartitionTagged(projectId, partitionTagId, null, out responsecode, out _);
        }

        /// <summary>
        /// Get files for a project that is tagged by partition (with etag value).
        /// </summary>
        /// <param name="projectId">ProjectId to fetch</param>
        /// <param name="partitionTagId">Id of the partition tag</param>
        /// <param name="etag_in">Etag used to speed up this query</param>
        /// <param name="responsecode">Response code</param>
        /// <param name="etag_out">Output etag used to speed up this query next time</param>
        /// <returns></returns>
        public Project GetProjectFilesPartitionTagged(string projectId, string partitionTagId, string etag_in, out int responsecode, out string etag_out)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ProjectsProjectTagUriTemplate
            };
            // Same etag handling as GetProjectFiles.
            ResponseValidator etagValidator = new ResponseValidator
            {
                Validator = response => response < 300 || response == (int)HttpStatusCode.NotModified
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            AddUrlSegment(request, "tagId", partitionTagId);
            if (!string.IsNullOrEmpty(etag_in))
            {
                request.AddHeader("If-None-Match", etag_in);
            }

            return Execute<Project>(request, out responsecode, out etag_out, etagValidator);
        }

        /// <summary>
        /// Get all projects accessible to the user.
        /// </summary>
        /// <param name="responsecode">Response code</param>
        /// <returns></returns>
        public List<String> GetProjects(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = ProjectsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            return Execute<List<String>>(request, out responsecode);
        }

        /// <summary>
        /// Gets the full pathname within the project's local root folder (projectLocalRootPath).
        /// </summary>
        /// <param name="filepath">The file path. Can be relative or absolute.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <returns>
        /// The full path inside projects local root path or null.
        /// </returns>
        [return: MarkForNullCheck]
        public static String GetFullPathInsideProjectLocalRootPath(string filepath, string localRootFolder)
        {
            // Separators are normalised first so prefix comparison works on mixed input.
            filepath = filepath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            localRootFolder = localRootFolder.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            // Relative paths are joined to the root. Absolute paths are accepted only if they
            // start with the root (case-insensitive); otherwise the result is null.
            if (!Path.IsPathRooted(filepath))
            {
                return Path.Combine(localRootFolder, filepath);
            }
            else
            {
                if (filepath.StartsWith(localRootFolder, true, m_cultureinfo))
                {
                    return filepath;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the full pathname within the project's local root folder (projectLocalRootPath).
        /// </summary>
        /// <param name="file">The file object metadata containing relative path. Should not be absolute.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <returns>
        /// The full path inside projects local root path. Throws if the resulting path lies outside the local root folder.
        /// </returns>
        public static string GetFullPathInsideProjectLocalRootPath(FileWithMetaData file, string localRootFolder)
        {
            var relativeFolder = file.metadata.path?.Replace('\\', Path.DirectorySeparatorChar);
            var fileName = file.metadata.name;
            // A leading separator is trimmed because Path.Combine would otherwise discard the root
            // and return the rooted part alone.
            if (!string.IsNullOrEmpty(relativeFolder) && Path.IsPathRooted(relativeFolder))
            {
                relativeFolder = relativeFolder.TrimStart(Path.DirectorySeparatorChar);
            }
            if (!string.IsNullOrEmpty(fileName) && Path.IsPathRooted(fileName))
            {
                fileName = fileName.TrimStart(Path.DirectorySeparatorChar);
            }
            var fullPath = Path.Combine(localRootFolder, Path.Combine(relativeFolder, fileName));
            // Catches ".." segments and similar paths that resolve outside the root; the method
            // throws in that case.
            if (!IsPathInsideFolder(fullPath, localRootFolder))
            {
                throw new Exception(string.Format("File path is outside localRootFolder: {0}", fullPath));
            }
            return fullPath;
        }

        private static bool IsPathInsideFolder(string path, string folder)
        {
            // A separator is appended so that C:\root2\x is not taken as inside C:\root. An empty
            // folder means the current directory.
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the relative path within the project's local root folder (projectLocalRootPath).
        ///
        /// Note: Strips any file name from the path.
        /// </summary>
        /// <param name="pathToFile">The path to file. Can be relative or absolute.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <returns>
        /// The relative path of the path or null.
        /// </returns>
        [return: MarkForNullCheck]
        public static String GetRelativePath(string pathToFile, string localRootFolder)
        {
            localRootFolder = localRootFolder.Replace("/", "\\");
            string path = Path.GetDirectoryName(pathToFile)?.Replace("/", "\\");

            if (path is null)
            {
                return null;
            }

            // For example, C:\root\sub\f.txt with root C:\root gives "sub", and a file directly in
            // the root gives "".
            if (path.StartsWith(localRootFolder, true, m_cultureinfo))
            {
                string returnPath = path.Remove(0, localRootFolder.Length);
                if (returnPath.StartsWith("\\"))
                    return returnPath.Remove(0, 1);
                else
                    return returnPath;
            }

            // A relative directory is returned unchanged; a rooted directory outside the root
            // gives null.
            if (!Path.IsPathRooted(path))
            {
                return path;
            }

            return null;
        }

        /// <summary>
        /// Gets the relative file name within the project's local root folder (projectLocalRootPath).
        ///
        /// Note: Includes filename.
        /// </summary>
        /// <param name="pathToFile">The path to file. Can be relative or absolute.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <returns>
        /// The relative file name of the file or null.
        /// </returns>
        [return: MarkForNullCheck]
        public static String GetRelativeFileName(string pathToFile, string localRootFolder)
        {
            string relativeFolder = GetRelativePath(pathToFile, localRootFolder);
            string fileName = Path.GetFileName(pathToFile);

            // Null when the folder lies outside the root or the path has no file name part.
            if (relativeFolder is null || fileName is null)
                return null;

            return Path.Combine(relativeFolder, fileName);
        }

        /// <summary>
        /// Creates the specified list of files on the Cloud (empty, without any content).
        /// It is expected that the specified files typically exists as empty locally before calling this method,
        /// but if missing, it will be created first.
        /// </summary>
        /// <param name="fullPathToFiles">List of pathnames to files to create.</param>
        /// <param name="localRootFolder">The local root folder to project.</param>
        /// <param name="responsecode">The responsecode received from the request.</param>
        /// <returns>
        /// A list of the newly created files.
        /// </returns>
        public List<FileWithMetaData> CreateEmptyFiles(List<String> fullPathToFiles, string localRootFolder, out int responsecode)
        {
            EmptyFilesAddInput filesAddInput = new EmptyFilesAddInput();
            // Every created file is tagged with the current TagId.
            filesAddInput.tagIds.Add(TagId);
            responsecode = 0;
            try
            {
                // The first pass creates any missing local files and fails before any request if a
                // path lies outside the root.
                foreach (var fullPath in fullPathToFiles)
                {
                    var fileName = GetFullPathInsideProjectLocalRootPath(fullPath, localRootFolder);
                    if (string.IsNullOrWhiteSpace(fileName))
                    {
                        throw new Exception("Input path is outside localRootFolder");
                    }
                    if (!File.Exists(fileName))
                    {
                        CreateLocalEmptyFile(fileName);
                    }
                }


                foreach (var fullPath in fullPathToFiles)
                {
                    var fileName = GetFullPathInsideProjectLocalRootPath(fullPath, localRootFolder);
                    EmptyFileAddInput fileAddInput = new EmptyFileAddInput();
                    fileAddInput.name = Path.GetFileName(fileName);
                    fileAddInput.path = GetRelativePath(fileName, localRootFolder);
                    filesAddInput.files.Add(fileAddInput);
                }

                RestRequest request = new RestRequest
                {
                    Method = Method.POST,
                    Resource = FilesEmptyUriTemplate
                };
                AddUrlSegment(request, "tenantId", TenantUniqueId);
                AddProjectIdToUrl(request, ProjectId);

                request.AddJsonBody(filesAddInput);

                return Execute<List<FileWithMetaData>>(request, out responsecode);
            }
            finally
            {
                // Zero-length files at the given paths are deleted whether the request succeeded
                // or not, so placeholders do not remain. Errors during cleanup are ignored.
                foreach (var fullPath in fullPathToFiles)
                {
                    //Cleanup all the [potentially] empty files we have created for locking.
                    try
                    {
                        FileInfo fileInfo = new FileInfo(fullPath);
                        if (fileInfo.Exists && fileInfo.Length == 0)
                        {
                            fileInfo.Delete();
                        }
                    }
                    catch
                    {
                        //Do nothing..
                    }
                }
            }
        }

        private void CreateLocalEmptyFile(string fileName)
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(fileName));
            if (!dir.Exists)
                dir.Create();
            using (FileStream fs = File.Create(fileName))
            {
                //Intentionally left empty.
            }
        }

        /// <summary>
        /// Renames the specified files (they must exist in the Cloud already).
        /// </summary>
        /// <param name="filesToRename">Files to be renamed on the cloud and locally</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns>
        /// A list of refreshed metadata for the renamed files
        /// </returns>
        public List<FileWithMetaData> RenameFiles(List<(FileWithMetaData fileToRename, string newFilePath)> filesToRename, string localRootFolder, out int responsecode)
        {

            // Each file contributes three pairs: the file itself, its .gz copy and its .sig
            // signature in the .GC folder, so the companions follow the rename.
            var filesToRenameExcludingTheSame = new List<(string, string)>();
            foreach (var fileToRename in filesToRename)
            {
                var oldFile = fileToRename.fileToRename;
                var newFilePath = fileToRename.newFilePath;
                var oldFilePath = GetFullPathInsideProjectLocalRootPath(oldFile, localRootFolder);
                var oldGZipFilePath = GetPathToGZipFile(oldFilePath);
                var oldSignatureFilePath = GetPathToSignatureFile(oldFilePath);
                var newFilePathPath = newFilePath;
                var newGZipFilePath = GetPathToGZipFile(newFilePathPath);
                var newSignatureFilePath = GetPathToSignatureFile(newFilePathPath);
                filesToRenameExcludingTheSame.AddRange(new List<(string, string)> {
                    (oldFilePath, newFilePathPath),
                    (oldGZipFilePath, newGZipFilePath),
                    (oldSignatureFilePath, newSignatureFilePath)
                });
            }
            // Pairs whose old and new paths are identical (case-sensitive) are dropped. A rename
            // that changes only letter case stays in the list.
            filesToRenameExcludingTheSame.RemoveAll(fileRename => string.Equals(fileRename.Item1, fileRename.Item2, StringComparison.CurrentCulture));
            // Every target path, including the .gz and .sig companions, must pass the length check
            // before any file is touched.
            var filePathTooLong = filesToRenameExcludingTheSame.FirstOrDefault(fileRename => IsFilePathTooLong(fileRename.Item2));
            if (filePathTooLong.Item2 != null)
            {
                throw new Exception(string.Format("RenameFiles, filepath too long: {0}", filePathTooLong.Item2));
            }
            responsecode = 0;
            try
            {
                foreach (var fileRename in filesToRenameExcludingTheSame)
                {
                    var oldFilePath = fileRename.Item1;
                    var newFilePathPath = fileRename.Item2;

                    // Reached only for case-only renames. Those are done with File.Move because
                    // both paths refer to the same file on a case-insensitive file system.
                    if (string.Equals(oldFilePath, newFilePathPath, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (File.Exists(oldFilePath))
                        {
                            File.Move(oldFilePath, newFilePathPath);
                        }

                    }
                    else
                    {
                        // File.Replace requires the destination to exist, so an empty placeholder
                        // is created first. The finally block deletes it again if nothing was
                        // moved into it.
                        CreateLocalEmptyFile(newFilePathPath);
                        if (File.Exists(oldFilePath))
                        {
                            File.Replace(oldFilePath, newFilePathPath, null);
                        }

                    }
                }

                // When every pair was identical, no local change was made and the server is not
                // called.
                if(filesToRenameExcludingTheSame.Count == 0)
                {
                    //DONT EXECUTE ANY API-CLOUD calls(We are trying to rename one file to itself).
                    return new List<FileWithMetaData>();
                }

                RestRequest request = new RestRequest
                {
                    Method = Method.PUT,
                    Resource = FilesRenameUriTemplate
                };
                AddUrlSegment(request, "tenantId", TenantUniqueId);
                AddProjectIdToUrl(request, ProjectId);

                // The request lists every input file, including ones whose paths did not change.
                request.AddJsonBody(
                    new FilesToRename
                    {
                        files = filesToRename.ConvertAll(fileToRename => new FileToRename
                        {
                            id = fileToRename.fileToRename.metadata.id,
                            name = Path.GetFileName(fileToRename.newFilePath),
                            path = GetRelativePath(fileToRename.newFilePath, localRootFolder)
                        })
                    });
                return Execute<List<FileWithMetaData>>(request, out responsecode);
            }
            catch
            {
                //Restore state if possible
                foreach (var fileRename in filesToRenameExcludingTheSame)
                {
                    var oldFilePath = fileRename.Item1;
                    var newFilePathPath = fileRename.Item2;
                    try
                    {
                        FileInfo newFileInfo = new FileInfo(newFilePathPath);
                        if (!File.Exists(oldFilePath) && newFileInfo.Exists && newFileInfo.Length > 0)
                        {
                            ReplaceLocalFile(newFilePathPath, oldFilePath);
                        }
                        
                    }
                    catch
                    {
                        //Do nothing
                    }
                    
                }
                throw;
            }
            finally
            {
                // Removes zero-length targets, which are placeholders whose source file did not
                // exist. Real content moved there is kept.
                foreach (var fileRename in filesToRenameExcludingTheSame)
                {
                    var newFilePathPath = fileRename.Item2;

                    //Clean up any blank files we have created for rename
                    try
                    {
                        FileInfo newFileInfo = new FileInfo(newFilePathPath);
                        if (newFileInfo.Exists && newFileInfo.Length == 0)
                        {
                            newFileInfo.Delete();
                        }
                    }
                    catch
                    {
                        //Do nothing..
                    }
                }
            }
        }

        /// <summary>
        /// Renames the specified file (it must exist in the Cloud already).
        /// </summary>
        /// <param name="fileToRename">File to rename in the cloud and locally</param>
        /// <param name="newFilePath">New file path to rename to</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns>
        /// The refreshed metadata for the renamed file
        /// </returns>
        public FileWithMetaData RenameFile(FileWithMetaData fileToRename, string newFilePath, string localRootFolder, out int responsecode)
        {
            // First throws if the server returns an empty list.
            return RenameFiles(new List<(FileWithMetaData, string)> { (fileToRename, newFilePath) }, localRootFolder, out responsecode).First();
        }

        /// <summary>
        /// Delete the file both remote and local.
        /// </summary>
        /// <param name="someFile">The some file.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public void DeleteFile(FileWithMetaData someFile, string localRootFolder, out int responsecode)
        {
            var fullPathToFile = GetFullPathInsideProjectLocalRootPath(someFile, localRootFolder);
            responsecode = 0;

            // The local file is deleted before the server call. The .gz and .sig companions are
            // removed only after the call returns.
            if (File.Exists(fullPathToFile))
            {
                File.Delete(fullPathToFile);
            }
            RestRequest request = new RestRequest
            {
                Method = Method.DELETE,
                Resource = FilesDeleteUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "fileId", someFile.metadata.id);
            Execute(request, out responsecode);

            var gzipFile = GetPathToGZipFile(fullPathToFile);
            if (File.Exists(gzipFile))
            {
                File.Delete(gzipFile);
            }
            var signatureFile = GetPathToSignatureFile(fullPathToFile);
            if (File.Exists(signatureFile))
            {
                File.Delete(signatureFile);
            }
        }


        /// <summary>
        /// Fetches metadata for the chosen file.
        /// </summary>
        /// <param name="fileId">Id of the file to fetch metadata for.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        public FileWithMetaData GetFileMetaData(string fileId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = DownloadMetadataUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "fileId", fileId);

            return Execute<FileWithMetaData>(request, out responsecode);
        }

        /// <summary>
        /// Apply a path (in the form of an rsync diff / delta file) to a file. 
        /// </summary>
        /// <param name="resultStream">The stream of the file to patch.</param>
        /// <param name="patchFileStream">The patch file stream.</param>
        /// <exception cref="System.Exception"></exception>
        private void ApplyPatch(FileStream resultStream, FileStream patchFileStream)
        {
            var tempPatchFilePath = Path.GetTempFileName();
            try
            {
                // 4194304 bytes is 4 MiB, and it is used as the buffer size for both the applier
                // and the delta reader.
                var deltaApplier = new DeltaApplier(4194304);
                // The merged result goes to a separate temp file because the applier reads the
                // basis from resultStream while writing. resultStream is only truncated and
                // overwritten after the merge has fully finished.
                using (FileStream mergedFile = new FileStream(tempPatchFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    resultStream.Seek(0, SeekOrigin.Begin);
                    patchFileStream.Seek(0, SeekOrigin.Begin);
                    deltaApplier.Apply(resultStream, new BinaryDeltaReader(patchFileStream, null, 4194304), mergedFile);
                    mergedFile.Seek(0, SeekOrigin.Begin);
                    // Truncating before the copy prevents a shorter merged file from leaving
                    // trailing bytes of the old content.
                    resultStream.SetLength(0);
                    mergedFile.CopyTo(resultStream);
                }
            }

            catch (Exception ex)
            {
                // The 412 code tags the telemetry entry; the exception is still rethrown to the
                // caller.
                Telemetry.TrackException("ApplyPatch", ex, 412);
                throw;
            }
            finally
            {
                if (File.Exists(tempPatchFilePath))
                {
                    File.Delete(tempPatchFilePath);
                }
            }
        }

        /// <summary>
        /// Decompress the file GZIP format into a normal binary file.
        /// </summary>
        /// <param name="resultStream">Stream of the decompressed file to write.</param>
        /// <param name="gzipFileStream">Stream of the compressed file to process.</param>
        public static void decompressFile(FileStream resultStream, FileStream gzipFileStream)
        {
            resultStream.SetLength(0);
            gzipFileStream.Seek(0, SeekOrigin.Begin);
            using (GZipInputStream unzipper = new GZipInputStream(gzipFileStream))
            {
                unzipper.CopyTo(resultStream);
            }

        }
        /// <summary>
        /// Get a signature blob and upload it.
        /// </summary>
        /// <param name="signatureStream">file to upload</param>
        /// <param name="responsecode">Response code</param>
        /// <returns></returns>
        private TerCldBlob getSignatureBlobAndUpload(Stream signatureStream, Stream sourceFileStream, out int responsecode)
        {
            // Returns null without building a signature when the blob request does not return 200.
            TerCldBlob retBlobSignature = RequestBlob(out responsecode);
            if (responsecode != (int)HttpStatusCode.OK)
            {
                return null;
            }

            try
            {
                // The signature is written into signatureStream, which is then uploaded.
                CreateSignatureFile(signatureStream, sourceFileStream);
                var uploadBlobSignature = new Blob(retBlobSignature.blobUrl);


                //Task.Run is a workaround for large files (>4GB) where differential upload fails, if string signature is calculated in this method.
                Task.Run(() => uploadBlobSignature.UploadAsync(signatureStream)).Wait();
            }
            catch (Exception ex)
            {
                ValroLor.Logger.Error($"SchedulePatchException, responsecode={responsecode}", ex);
                throw;
            }

            return retBlobSignature;
        }



        /// <summary>
        /// Get upload history for a file
        /// </summary>
        /// <param name="fileWithMetaData">The file</param>
        /// <param name="responsecode">Response code</param>
        public List<FileHistoryInfo> GetFileHistory(FileWithMetaData fileWithMetaData, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = FileHistoryUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "fileId", fileWithMetaData.metadata.id);

            return Execute<List<FileHistoryInfo>>(request, out responsecode);
        }

        /// <summary>
        ///  Get download info for a file revision
        /// </summary>
        /// <param name="fileWithMetaData">The file</param>
        /// <param name="revision">Revision number</param>
        /// <param name="responsecode">Response code</param>
        public FileRevision GetFileRevision(FileWithMetaData fileWithMetaData, int revision, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = FileHistoryRevUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "fileId", fileWithMetaData.metadata.id);
            AddUrlSegment(request, "rev", revision.ToString());

      

            return Execute<FileRevision>(request, out responsecode);
        }

        /// <summary>
        /// Download the file specified.
        /// </summary>
        /// <param name="resultStream">Stream of the local file to write.</param>
        /// <param name="someRemoteFile">The remote file.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <exception cref="System.Exception"></exception>
        public FileWithMetaData DownloadFile(FileStream resultStream, FileWithMetaData someRemoteFile, string localRootFolder, out int responsecode)
        {
            // Empty remote files are never downloaded and the local file is not written. The
            // metadata is returned with a 200 code.
            if (someRemoteFile.metadata.contentSize == 0)
            {
                responsecode = (int)HttpStatusCode.OK;
                return new FileWithMetaData(someRemoteFile);
            }
            FileWithMetaData downloadedFile = null;
            responsecode = 0;
            string fullPathToFile = GetFullPathInsideProjectLocalRootPath(someRemoteFile, localRootFolder);
            string signatureFile = GetPathToSignatureFile(fullPathToFile);
            string tempSignatureFile = GetPathToTempSignatureFile(fullPathToFile);
            string gzipFile = GetPathToGZipFile(fullPathToFile);

            if (IsFilePathTooLong(fullPathToFile))
            {
                throw new Exception(string.Format("DownloadFile, filepath too long: {0}", fullPathToFile));
            }

            ValroLor.Logger.Info("DownloadFile starting: " + fullPathToFile);

            // Ensure GC-folder exists at local machine
            string gcFolder = GetPathToGCFolder(fullPathToFile);
            if (!Directory.Exists(gcFolder))
            {
                Directory.CreateDirectory(gcFolder);
            }

            using (var signatureFileStream = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                // The .gz stream is opened with OpenOrCreate so a missing copy yields an empty
                // stream, which then fails the md5 check and forces a download.
                using (var gzipFileStream = someRemoteFile.metadata.isCompressed
                    ? new FileStream(gzipFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)
                    : null)
                {
                    try
                    {
                        //If local file is unzipped and good, we can save download entirely. Otherwise, we will unzip after download.
                        bool haveZippedAndVerifiedLocalFile = ComputeMd5HashOfFile(gzipFileStream ?? resultStream) == someRemoteFile.metadata.md5;
                        if (haveZippedAndVerifiedLocalFile)
                        {
                            // The signature is built from the stored form (compressed when
                            // compressed) so later deltas match what the server keeps.
                            CreateSignatureFile(signatureFileStream, gzipFileStream ?? resultStream);
                            if (someRemoteFile.metadata.isCompressed)
                            {
                                decompressFile(resultStream, gzipFileStream);
                            }
                            responsecode = (int)HttpStatusCode.OK;
                            downloadedFile = new FileWithMetaData(someRemoteFile);
                        }
                        else
                        {
                            var downloadableFile = RequestDownloadBlobUrls(someRemoteFile.metadata.id, out responsecode);
                            var downloadBlobFile = new Blob(downloadableFile.blobUrl);
                            var downloadBlobSignature = new Blob(downloadableFile.blobSignatureUrl);
                            var progressHandler = AddToDownloadProgress(fullPathToFile, gzipFileStream ?? resultStream);

                            // File and signature download in parallel into separate streams.
                            Task.WaitAll(
                                Task.Run(() => downloadBlobFile.DownloadAsync(gzipFileStream ?? resultStream, progressHandler)),
                                Task.Run(() => downloadBlobSignature.DownloadAsync(signatureFileStream))
                            );
                            if (downloadableFile.metadata.isCompressed)
                            {
                                decompressFile(resultStream, gzipFileStream);
                            }
                            downloadedFile = new FileWithMetaData(downloadableFile);
                        }
                    }
                    catch (SharpZipBaseException ex)
                    {
                        responsecode = (int)HttpStatusCode.UnsupportedMediaType;
                        ValroLor.Logger.Error($"DownloadFile, repsonsecode={responsecode}", ex);
                        throw;
                    }
                    catch (Exception ex)
                    {
                        ValroLor.Logger.Error($"DownloadFile, repsonsecode={responsecode}", ex);
                        throw;
                    }
                    finally
                    {
                        RemoveFromDownloadProgress(fullPathToFile);
                    }
                }
            }

            // The temp signature is promoted only after all streams are closed, because they were
            // opened with FileShare.None.
            ReplaceLocalFile(tempSignatureFile, signatureFile);
            AppendFileTransferToLog("DownloadFile", downloadedFile, responsecode);
            return downloadedFile;
        }

        /// <summary>
        /// Download the the patch and apply it to the existing file.
        /// </summary>
        /// <param name="someRemoteFile">Reference file.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public FileWithMetaData DownloadPatch(FileStream resultStream, FileWithMetaData someRemoteFile, SignalRConnection signalR, string localRootFolder, out int responsecode)
        {
            FileWithMetaData downloadedFile = null;

            string fullPathToFile = GetFullPathInsideProjectLocalRootPath(someRemoteFile, localRootFolder);
            string pathToPatchFile = GetPathToPatchFile(fullPathToFile);
            string signatureFile = GetPathToSignatureFile(fullPathToFile);
            string tempSignatureFile = GetPathToTempSignatureFile(fullPathToFile);
            string gzipFile = GetPathToGZipFile(fullPathToFile);

            string gcFolder = GetPathToGCFolder(fullPathToFile);
            if (!Directory.Exists(gcFolder))
            {
                Directory.CreateDirectory(gcFolder);
            }

            ValroLor.Logger.Info("DownloadPatch starting: " + fullPathToFile);
            // 400 stays as the response code if an exception escapes before any request sets it.
            responsecode = (int)HttpStatusCode.BadRequest;

            // FileMode.Open throws if a compressed file has no local .gz copy, so a patch download
            // needs that copy to exist.
            using (FileStream gzipFileStream = someRemoteFile.metadata.isCompressed ? new FileStream(gzipFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None) : null)
            {
                try
                {
                    //If local file is unzipped and good, we can save download/patch entirely. Otherwise, we will unzip after download/patch.
                    string md5_result = ComputeMd5HashOfFile(gzipFileStream ?? resultStream);
                    // The same md5 shortcut as in DownloadFile: a matching local copy needs no
                    // patch.
                    if (md5_result == someRemoteFile.metadata.md5)
                    {
                        using (var signatureFileStream = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                        {
                            CreateSignatureFile(signatureFileStream, gzipFileStream ?? resultStream);
                        }
                        if (someRemoteFile.metadata.isCompressed)
                        {
                            decompressFile(resultStream, gzipFileStream);
                        }
                        responsecode = (int)HttpStatusCode.OK;
                        downloadedFile = new FileWithMetaData(someRemoteFile);
                    }
                    else
                    {
                        //Use md5 checksum to request we download a patch based on local file
                        RestRequest request = new RestRequest
                        {
                            Method = Method.GET,
                            Resource = DownloadPatchUriTemplate
                        };
                        AddUrlSegment(request, "tenantId", TenantUniqueId);
                        AddProjectIdToUrl(request, ProjectId);
                        AddUrlSegment(request, "fileId", someRemoteFile.metadata.id);
                        // The md5 of the local content lets the server build a patch from the
                        // version this client holds.
                        request.AddQueryParameter("md5", md5_result);
                        var downloadablePatchWithMetadata = Execute<DownloadPatchResponseData>(request, out responsecode);

                        // No result from this endpoint falls back to scheduling a server job from
                        // an uploaded signature.
                        if (downloadablePatchWithMetadata == null)
                        {
                            var downloadablePatchMethod2 = DownloadSchedulePatch(gzipFileStream ?? resultStream, someRemoteFile, localRootFolder, out responsecode);
                            // Scheduled or InProgress jobs are waited on. An immediate Success
                            // uses the patch URL at once, and any other status gives 412 with a
                            // null result.
                            if(downloadablePatchMethod2.status == PatchJobStatus.Scheduled || downloadablePatchMethod2.status == PatchJobStatus.InProgress)
                            {
                                TimeSpan maxWaitTime = maxWaitTimeForDownloadPatch(someRemoteFile.metadata.contentSize);
                                var jobData = WaitForPatchJob(downloadablePatchMethod2.jobId, maxWaitTime, signalR, out responsecode);
                                if (jobData.status != PatchJobStatus.Success)
                                {
                                    responsecode = (int)HttpStatusCode.PreconditionFailed;
                                    return null;
                                }
                                downloadablePatchWithMetadata = new DownloadPatchResponseData(jobData.metadata, jobData.blobUrl);
                            }
                            else if (downloadablePatchMethod2.status == PatchJobStatus.Success)
                            {
                                downloadablePatchWithMetadata = new DownloadPatchResponseData(downloadablePatchMethod2.file, downloadablePatchMethod2.patchBlobUrl);
                            }
                            else
                            {
                                responsecode = (int)HttpStatusCode.PreconditionFailed;
                                return null;
                            }
                        }
                            
                        // A patch built for the other storage form (compressed versus plain)
                        // cannot be applied to this basis, so it is rejected with 412.
                        if (downloadablePatchWithMetadata.metadata.isCompressed != someRemoteFile.metadata.isCompressed)
                        {
                            responsecode = (int)HttpStatusCode.PreconditionFailed;
                            return null;
                        }
                        

                        using (FileStream downPatchStream = new FileStream(pathToPatchFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                        using (FileStream signatureFileStream = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                        {
                            var downBlobPatch = new Blob(downloadablePatchWithMetadata.patchBlobUrl);


                            var progressHandler = AddToDownloadProgress(fullPathToFile, downPatchStream);

                            //Task.Run is a workaround for large files (>4GB) where differential upload fails, if string signature is calculated in this method.
                            Task.Run(() => downBlobPatch.DownloadAsync(downPatchStream, progressHandler)).Wait();

                            try
                            {
                                // The patch targets the stored form. For compressed files it
                                // patches the .gz, which is unpacked into resultStream afterwards.
                                ApplyPatch(gzipFileStream ?? resultStream, downPatchStream);
                            }
                            catch
                            {
                                // A failed apply is reported as 412 with a null result instead of
                                // an exception. The finally block still removes the patch file.
                                responsecode = (int)HttpStatusCode.PreconditionFailed;
                                return null;
                            }

                            CreateSignatureFile(signatureFileStream, gzipFileStream ?? resultStream);
                            if (downloadablePatchWithMetadata.metadata.isCompressed)
                            {
                                decompressFile(resultStream, gzipFileStream);
                            }
                            downloadedFile = new FileWithMetaData(downloadablePatchWithMetadata);
                        }
                    }
                }
                catch (SharpZipBaseException ex)
                {
                    responsecode = (int)HttpStatusCode.UnsupportedMediaType;
                    ValroLor.Logger.Error($"DownloadPatch, responsecode={responsecode}", ex);
                    throw;
                }
                catch (Exception ex)
                {
                    ValroLor.Logger.Error($"DownloadPatch, responsecode={responsecode}", ex);
                    throw;
                }
                finally
                {
                    RemoveFromDownloadProgress(fullPathToFile);
                    if (File.Exists(pathToPatchFile))
                    {
                        File.Delete(pathToPatchFile);
                    }
                }
            }

            ReplaceLocalFile(tempSignatureFile, signatureFile);
            AppendFileTransferToLog("DownloadPatch", downloadedFile, responsecode);
            return downloadedFile;
        }

        /// <summary>
        /// Download the patch and apply it to the existing file.
        /// </summary>
        /// <param name="someRemoteFile">The file id.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public SchedulePatchResponseData DownloadSchedulePatch(FileStream destinationStream, FileWithMetaData someRemoteFile, string localRootFolder, out int responsecode)
        {
            // Uploads a signature of the local content and asks the server to compute a patch
            // against its current file. The first entry of the response describes the scheduled or
            // finished job.
            responsecode = (int)HttpStatusCode.BadRequest;

            using (var signatureStream = new MemoryStream())
            {
                TerCldBlob retBlobSignature = getSignatureBlobAndUpload(signatureStream, destinationStream, out responsecode);
                FileRsyncDownloadInfo fileRsyncDownloadInfo = new FileRsyncDownloadInfo();
                fileRsyncDownloadInfo.id = someRemoteFile.metadata.id;
                fileRsyncDownloadInfo.fileSignatureBlobId = retBlobSignature.blobId;
                // The md5 is computed from the same stream the signature was built from.
                fileRsyncDownloadInfo.md5 = ComputeMd5HashOfFile(destinationStream);

                FilesRsyncDownloadInfo filesRsyncDownloadInfo = new FilesRsyncDownloadInfo();
                filesRsyncDownloadInfo.filesRsyncInfo.Add(fileRsyncDownloadInfo);
               
                RestRequest request = new RestRequest
                {
                    Method = Method.POST,
                    Resource = DownloadScheduleUriTemplate
                };
                AddUrlSegment(request, "tenantId", TenantUniqueId);
                AddProjectIdToUrl(request, ProjectId);


                request.AddJsonBody(filesRsyncDownloadInfo);

                return Execute<List<SchedulePatchResponseData>>(request, out responsecode).First();
            }
        }

        /// <summary>
        /// Upload a specific file to the triple store.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <param name="fileId">The file id.</param>
        /// <param name="localRootFolder">The local root folder.</param>
        /// <param name="compressFile">Whether or not to compress the file before upload. If the file needs to be unzipped differential upload will not work as well.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public FileWithMetaData UploadFile(string path, string fileId, string localRootFolder, bool compressFile, out int responsecode)
        {
            responsecode = 0;
            var fullPathToFile = GetFullPathInsideProjectLocalRootPath(path, localRootFolder);

            if (string.IsNullOrWhiteSpace(fullPathToFile))
            {
                if(string.IsNullOrWhiteSpace(path))
                    ValroLor.Logger.Info("UpdateCloudFiles not starting for empty path.");
                else
                    ValroLor.Logger.Info($"UpdateCloudFiles not starting for file: {path}");
                return null;
            }

            ValroLor.Logger.Info($"UpdateCloudFiles starting: {fullPathToFile}");

            string signatureFile = GetPathToSignatureFile(fullPathToFile);
            string tempSignatureFile = GetPathToTempSignatureFile(fullPathToFile);
            string compressedFile = GetPathToGZipFile(fullPathToFile);

            // Ensure GC-folder exists at local machine
            string gcFolder = GetPathToGCFolder(fullPathToFile);
            if (!Directory.Exists(gcFolder))
            {
                Directory.CreateDirectory(gcFolder);
            }


            var updateData = new FilesToUpdate();
            try
            {
                using (var updatedFileStream = new FileStream(fullPathToFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var signatureStream = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (var compressedFileStream = compressFile
                           ? new FileStream(compressedFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None)
                           : null)
                {
                    TerCldBlob retBlobFile = null;
                    TerCldBlob retBlobSignature = null;

                    // The .gz copy is written before the signature, so the signature covers the
                    // compressed bytes.
                    if (compressFile)
                    {
                        CompressFile(updatedFileStream, compressedFileStream);
                    }

                    try
                    {
                        // Building the signature and requesting two blobs run in parallel because
                        // they do not depend on each other.
                        Task.WaitAll(
                            Task.Run(() =>
                            {
                                CreateSignatureFile(signatureStream, compressedFileStream ?? updatedFileStream);
                            }),
                            Task.Run(() =>
                            {
                                var retBlobs = RequestBlobs(2, out var _);
                                if (retBlobs != null && retBlobs.Count == 2)
                                {
                                    // For this request the first blob holds the file and the
                                    // second its signature.
                                    retBlobFile = retBlobs[0];
                                    retBlobSignature = retBlobs[1];
                                }
                            })
                        );
                        var uploadBlobFile = new Blob(retBlobFile.blobUrl);
                        var uploadBlobSignature = new Blob(retBlobSignature.blobUrl);
                        var progressHandler = AddToUploadProgress(fullPathToFile, compressedFileStream ?? updatedFileStream);

                        Task.WaitAll(
                            Task.Run(() => uploadBlobFile.UploadAsync(compressedFileStream ?? updatedFileStream, progressHandler)),
                            Task.Run(() => uploadBlobSignature.UploadAsync(signatureStream))
                        );
                    }
                    catch (Exception ex)
                    {
                        ValroLor.Logger.Error($"UpdateFiles, responsecode={responsecode}", ex);
                        throw;
                    }
                    finally
                    {
                        RemoveFromUploadProgress(fullPathToFile);
                    }

                    var fileToUpdate = new FileToUpdate
                    {
                        id = fileId,
                        fileBlobId = retBlobFile.blobId,
                        fileSignatureBlobId = retBlobSignature.blobId,
                        isCompressed = compressFile,
                        md5Local = ComputeMd5HashOfFile(updatedFileStream),
                        contentSizeLocal = updatedFileStream.Length
                    };
                    updateData.files.Add(fileToUpdate);
                }

                RestRequest request = new RestRequest
                {
                    Method = Method.PUT,
                    Resource = UpdateUriTemplate
                };
                AddUrlSegment(request, "tenantId", TenantUniqueId);
                AddProjectIdToUrl(request, ProjectId);

                request.AddJsonBody(updateData);

                var updatedFileMetadata = Execute<List<FileWithMetaData>>(request, out responsecode).First();
                // The new signature replaces the old one only after the server accepted the
                // update. On failure the finally block deletes the temp signature and the old one
                // stays.
                ReplaceLocalFile(tempSignatureFile, signatureFile);
                AppendFileTransferToLog("UpdateFiles", updatedFileMetadata, responsecode);
                return updatedFileMetadata;
            }
            finally
            {
                if (File.Exists(tempSignatureFile))
                {
                    File.Delete(tempSignatureFile);
                }
            }
        }

        /// <summary>
        /// Upload an specific file to the triple store that has allready been zipped.
        /// </summary>
        /// <param name="fullPathToFile">The path of the file.</param>
        /// <param name="pathToGZipFile">The path of the zip file.</param>
        /// <param name="fileId">The file id.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public FileWithMetaData syncUtility_UploadAlreadyZippedFile(string fullPathToFile, string pathToGZipFile, string fileId, out int responsecode)
        {
            responsecode = 0;

            string signatureFile = GetPathToSignatureFile(fullPathToFile);
            string tempSignatureFile = GetPathToTempSignatureFile(fullPathToFile);

            // Ensure GC-folder exists at local machine
            string gcFolder = GetPathToGCFolder(fullPathToFile);
            if (!Directory.Exists(gcFolder))
            {
                Directory.CreateDirectory(gcFolder);
            }


            var updateData = new FilesToUpdate();
            try
            {
                using (var signatureStream = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (var compressedFileStream = new FileStream(pathToGZipFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    TerCldBlob retBlobFile = null;
                    TerCldBlob retBlobSignature = null;

                    try
                    {
                        // Same parallel step as in UploadFile, here always using the already
                        // compressed file.
                        Task.WaitAll(
                            Task.Run(() =>
                            {
                                CreateSignatureFile(signatureStream, compressedFileStream);
                            }),
                            Task.Run(() =>
                            {
                                var retBlobs = RequestBlobs(2, out var _);
                                if (retBlobs != null && retBlobs.Count == 2)
                                {
                                    retBlobFile = retBlobs[0];
                                    retBlobSignature = retBlobs[1];
                                }
                            })
                        );
                        var uploadBlobFile = new Blob(retBlobFile.blobUrl);
                        var uploadBlobSignature = new Blob(retBlobSignature.blobUrl);

                        Task.WaitAll(
                            Task.Run(() => uploadBlobFile.UploadAsync(compressedFileStream)),
                            Task.Run(() => uploadBlobSignature.UploadAsync(signatureStream))
                        );
                    }
                    catch (Exception ex)
                    {
                        ValroLor.Logger.Error($"UpdateFiles, responsecode={responsecode}", ex);
                        throw;
                    }

                    var fileToUpdate = new FileToUpdate
                    {
                        id = fileId,
                        fileBlobId = retBlobFile.blobId,
                        fileSignatureBlobId = retBlobSignature.blobId,
                        isCompressed = true,
                        md5Local = ComputeMd5HashOfFile(fullPathToFile),
                        contentSizeLocal = new FileInfo(fullPathToFile).Length
                    };
                    updateData.files.Add(fileToUpdate);
                }

                RestRequest request = new RestRequest
                {
                    Method = Method.PUT,
                    Resource = UpdateUriTemplate
                };
                AddUrlSegment(request, "tenantId", TenantUniqueId);
                AddProjectIdToUrl(request, ProjectId);

                request.AddJsonBody(updateData);

                var updatedFileMetadata = Execute<List<FileWithMetaData>>(request, out responsecode).First();
                ReplaceLocalFile(tempSignatureFile, signatureFile);
                return updatedFileMetadata;
            }
            finally
            {
                if (File.Exists(tempSignatureFile))
                {
                    File.Delete(tempSignatureFile);
                }
            }
        }

        /// <summary>
        /// Convenience method for requesting upload url and upload id without needing some other file.
        /// </summary>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        private TerCldBlob RequestBlob(out int responsecode)
        {
            // First throws if the server returns no blob.
            return RequestBlobs(1, out responsecode).First();
        }

        /// <summary>
        /// Request generic blobs (for different tasks).
        /// </summary>
        /// <returns></returns>
        private List<TerCldBlob> RequestBlobs(int count, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = BlobsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            // The count query parameter sets how many blobs the server hands out in one call.
            request.AddQueryParameter("count", count.ToString());
            return Execute<List<TerCldBlob>>(request, out responsecode);
        }

        /// <summary>
        /// Requests the download blob urls.
        /// </summary>
        /// <param name="fileId">The file id.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        private FileWithBlobAndMetaData RequestDownloadBlobUrls(string fileId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = DownloadDataUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "fileId", fileId);

            return Execute<FileWithBlobAndMetaData>(request, out responsecode);
        }

        /// <summary>
        /// Retries only while the source still exists, up to 5 times with waits of 1, 2, 3, 4 and 5
        /// s (15 s in total). If the source disappears, the IOException propagates at once.
        /// </summary>
        private void ReplaceLocalFile(string sourceFilePath, string destFilePath)
        {
            Policy
                .Handle<IOException>(e => File.Exists(sourceFilePath))
                .WaitAndRetry(5, retryAttempt => TimeSpan.FromSeconds(retryAttempt))
                .Execute(() =>
             {
                 // File.Replace needs an existing destination, so File.Move is used when there is
                 // none.
                 if (File.Exists(destFilePath))
                 {
                     File.Replace(sourceFilePath, destFilePath, null);
                 }
                 else
                 {
                     File.Move(sourceFilePath, destFilePath);
                 }
             }
            );
        }

        [MarkForNullCheck]
        private FileStream OpenReadNoExcept(string path)
        {
            FileStream fileStream = null;
            try
            {
                // Returns null instead of throwing when the file cannot be opened, for example
                // when no signature exists yet.
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                return fileStream;
            }
            catch
            {
                fileStream?.Close();
                return null;
            }
        }

        /// <summary>
        /// Convenience method to differentially upload a file.
        /// </summary>
        /// <param name="path">Full path to locally saved file to upload.</param>
        /// <param name="localCachedFile">This is the version of the file that we believe we have allready had dowloaded. When this is wrong we will do an upload using older signature file because the file has changed on the remote.</param>
        /// <param name="remoteFileToUpdate">This is the server verified version of the remote file we are have local cached copy of, that we are trying to update on server.</param>
        /// <param name="localRootFolder">Not used: Always GC folder for file.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public FileWithMetaData UploadPatch(string path, FileWithMetaData localCachedFile, FileWithMetaData remoteFileToUpdate, string localRootFolder, bool compressFile, SignalRConnection signalR, out int responsecode)
        {
            responsecode = 0;
            var fullPathToFile = GetFullPathInsideProjectLocalRootPath(path, localRootFolder);

            if (string.IsNullOrWhiteSpace(fullPathToFile))
            {
                return null;
            }

            ValroLor.Logger.Info("UpdateScheduleCloudFiles starting:" + fullPathToFile);

            string compressedFile = GetPathToGZipFile(fullPathToFile);
            string signatureFile = GetPathToSignatureFile(fullPathToFile);
            string tempSignatureFile = GetPathToTempSignatureFile(fullPathToFile);
            string patchFile = GetPathToPatchFile(fullPathToFile);

            // Ensure GC-folder exists at local machine
            string gcFolder = GetPathToGCFolder(fullPathToFile);
            if (!Directory.Exists(gcFolder))
            {
                Directory.CreateDirectory(gcFolder);
            }

            var fileRsyncInfo = new FilesRsyncInfo();
            
            try
            {
                using (var updatedFileStream = new FileStream(fullPathToFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var compressedFileStream = compressFile ? new FileStream(compressedFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None) : null)
                using (var deltaStream = new FileStream(patchFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (var signatureStreamNew = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (var signatureStream = OpenReadNoExcept(signatureFile))
                using (var signatureStreamOld = DownloadSignatureFileIfLocalFileIsWrong(localCachedFile, remoteFileToUpdate, signatureStream, out responsecode))

                {
                    //Compress, noDelete, without Sharing
                    if (compressFile)
                    {
                        CompressFile(updatedFileStream, compressedFileStream);
                    }

                    //Generate delta, noDelete, without Sharing
                    try
                    {
                        // The delta is built against the server signature when one was downloaded,
                        // otherwise against the local one.
                        BuildDelta(deltaStream, (Stream)signatureStreamOld ?? signatureStream, compressedFileStream ?? updatedFileStream);
                    }
                    catch
                    {
                        // A delta that cannot be built returns 412 and null so the caller can
                        // choose another upload path.
                        responsecode = (int)HttpStatusCode.PreconditionFailed;
                        return null;
                    }

                    //Generate new signature (for next lock/unlock), noDelete, without Sharing
                    CreateSignatureFile(signatureStreamNew, compressedFileStream ?? updatedFileStream);

                    //Synchronous part - 2 HTTP Requests
                    {
                        //Note we dont want to compress the Delta, it has too high entropy from before.
                        deltaStream.Seek(0, SeekOrigin.Begin);
                        signatureStreamNew.Seek(0, SeekOrigin.Begin);

                        TerCldBlob retBlobSignature = null;
                        TerCldBlob retBlobFile = null;
                        try
                        {

                            var retBlobs = RequestBlobs(2, out int _);
                            if (retBlobs != null && retBlobs.Count == 2)
                            {
                                // The blob order is reversed compared with UploadFile: here the
                                // first blob receives the signature and the second the patch.
                                retBlobSignature = retBlobs[0];
                                retBlobFile = retBlobs[1];
                            }

                            var progressHandler = AddToUploadProgress(fullPathToFile, deltaStream);

                            var uploadBlobFile = new Blob(retBlobFile.blobUrl);
                            var uploadBlobSignature = new Blob(retBlobSignature.blobUrl);
                            Task.WaitAll(
                                Task.Run(() => uploadBlobFile.UploadAsync(deltaStream, progressHandler)),
                                Task.Run(() => uploadBlobSignature.UploadAsync(signatureStreamNew))
                            );
                        }
                        catch (Exception ex)
                        {
                            ValroLor.Logger.Error($"UpdateFiles, responsecode={responsecode}", ex);
                            throw;
                        }
                        finally
                        {
                            RemoveFromUploadProgress(fullPathToFile);
                        }

                        var fileRsyncInfoData = new FileRsyncInfo
                        {
                            id = remoteFileToUpdate.metadata.id,
                            patchBlobId = retBlobFile.blobId,
                            fileSignatureBlobId = retBlobSignature.blobId,
                            md5Local = ComputeMd5HashOfFile(updatedFileStream),
                            contentSizeLocal = updatedFileStream.Length
                        };
                        fileRsyncInfo.filesRsyncInfo.Add(fileRsyncInfoData);
                    }
                }

                //Synchronous part - 1 HTTP Requests
                {
                    RestRequest request = new RestRequest
                    {
                        Method = Method.PUT,
                        Resource = UpdateScheduleUriTemplate
                    };
                    AddUrlSegment(request, "tenantId", TenantUniqueId);
                    AddProjectIdToUrl(request, ProjectId);
                    request.AddJsonBody(fileRsyncInfo);
                    var updatedFileJob = Execute<List<PatchResponseData>>(request, out responsecode).First();
                    // The size is read from the compressed copy when compression is on, because
                    // the server job processes that form.
                    long compressedFileSize = CldTag.getContentSize(compressFile ? compressedFile : fullPathToFile);
                    TimeSpan maxWaitTime = maxWaitTimeForUploadPatch(compressedFileSize);
                    var jobData = WaitForPatchJob(updatedFileJob.jobId, maxWaitTime, signalR, out responsecode);

                    // A failed or timed-out job leaves the previous signature file in place and
                    // reports 412.
                    if (jobData.status != PatchJobStatus.Success)
                    {
                        responsecode = (int)HttpStatusCode.PreconditionFailed;
                        return null;
                    }

                    // The metadata comes from the completed job, not from the scheduling response.
                    var fileWithMetaData = new FileWithMetaData(jobData.metadata);
                    ReplaceLocalFile(tempSignatureFile, signatureFile);
                    AppendFileTransferToLog("UpdateFiles", fileWithMetaData, responsecode);
                    return fileWithMetaData;
                }
            }
            finally
            {
                //Cleanup
                if (File.Exists(patchFile))
                {
                    File.Delete(patchFile);
                }
                if (File.Exists(tempSignatureFile))
                {
                    File.Delete(tempSignatureFile);
                }
            }
        }


        /// <summary>
        /// Fetch status of a pending job.
        /// </summary>
        /// <param name="jobId">The identifier of the job.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public PatchJobsData GetJobData(string jobId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = JobsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "jobId", jobId);

            return Execute<PatchJobsData>(request, out responsecode);
        }

        /// <summary>
        /// Lock files on that v3 server with the specified ids.
        /// </summary>
        /// <param name="files">The files to lock.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        public List<FileWithMetaData> LockFiles(FilesToLock files, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = LocksLockUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);

            request.AddJsonBody(files);

            return Execute<List<FileWithMetaData>>(request, out responsecode);
        }

        public List<FileWithMetaData> LockFilesUnversioned(FilesToLockUnversioned files, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = LocksLockUnversionedUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);

            request.AddJsonBody(files);

            return Execute<List<FileWithMetaData>>(request, out responsecode);
        }

        /// <summary>
        /// Unlock files on that v3 server with the specified ids.
        /// </summary>
        /// <param name="fileIds">List of ids of the filess to unlock.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        public List<FileWithMetaData> UnLockFiles(FileIDsToUnLock fileIds, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = LocksUnlockUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);

            request.AddJsonBody(fileIds);

            return Execute<List<FileWithMetaData>>(request, out responsecode);
        }

        /// <summary>
        /// Unlock files (forced) on that v3 server with the specified ids.
        /// Gemini will establish who is the parent wizzard of this and perform unlock.
        /// </summary>
        /// <param name="fileIds">List of ids of the filess to unlock.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        public List<FileWithMetaData> UnLockFilesForced(FileIDsToUnLock fileIds, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = LocksUnlockForceUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);

            request.AddJsonBody(fileIds);

            return Execute<List<FileWithMetaData>>(request, out responsecode);
        }

        /// <summary>
        /// Fetch tags for project.
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="responsecode">Responsecode.</param>
        public List<Tag> GetProjectTags(string projectId, out int responsecode)
        {
            return GetProjectTagsCategory(projectId, null, out responsecode);
        }

        /// <summary>
        /// Fetch tags for project.
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="category">Tag category</param>
        /// <param name="responsecode">Responsecode.</param>
        public List<Tag> GetProjectTagsCategory(string projectId, TagCategory? category, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = TagsUriTemplate
            };

            // 404 counts as success, so a project without tags yields an empty list.
            var validator = new ResponseValidator
            {
                Validator = response =>
                {
                    return response < 300
                           || response == (int)HttpStatusCode.NotFound;
                }
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            if (category != null)
            {
                request.AddQueryParameter("category", category.ToString());
            }

            return Execute<List<Tag>>(request, out responsecode, validator) ?? new List<Tag>();
        }

        /// <summary>
        /// Fetch all partition tags in all projects that this user has access to
        /// </summary>
        /// <param name="responsecode">Responsecode.</param>
        public List<PartitionTagsInProject> GetAllAccessiblePartitionTags(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = AllAccessibleTagsUriTemplate
            };

            // 403 is accepted and yields an empty list instead of an error.
            var validator = new ResponseValidator
            {
                Validator = response =>
                {
                    return response < 300
                           || response == (int)HttpStatusCode.Forbidden;
                }
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            request.AddQueryParameter("category", TagCategory.Partition.ToString());

            return Execute<List<PartitionTagsInProject>>(request, out responsecode, validator) ?? new List<PartitionTagsInProject>();
        }

        /// <summary>
        /// Fetch all partition tags for a project
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="responsecode">Responsecode.</param>
        public List<PartitionTag> GetProjectPartitionTags(string projectId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = TagsUriTemplate
            };

            var validator = new ResponseValidator
            {
                Validator = response =>
                {
                    return response < 300
                           || response == (int)HttpStatusCode.NotFound;
                }
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            request.AddQueryParameter("category", TagCategory.Partition.ToString());

            return Execute<List<PartitionTag>>(request, out responsecode, validator) ?? new List<PartitionTag>();
        }


        /// <summary>
        /// Fetch list of tags for project.
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="tagId">The tagId</param>
        /// <param name="responsecode">Responsecode.</param>
        public PartitionTag GetPartitionInfo(string projectId, string tagId, out int responsecode)
        {
            // Throws with response code 404 when no partition tag has the given id.
            PartitionTag myTag = GetProjectPartitionTags(projectId, out responsecode)
                .FirstOrDefault(tag => tag.id == tagId);

            if (myTag == null)
            {
                responsecode = 404;
                throw new Exception("Tag not found");
            }

            return myTag;
        }

        public Tag GetTagInfoCategory(string projectId, string tagName, TagCategory category, out int responsecode)
        {
            // Matches on display name; the first match wins if names repeat.
            Tag myTag = GetProjectTagsCategory(projectId, category, out responsecode)
                .FirstOrDefault(tag => tag.displayName == tagName);

            if (myTag == null)
            {
                responsecode = 404;
                throw new Exception("Tag not found");
            }

            return myTag;
        }



        /// <summary>
        /// Set client metadata for the partition tag
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="tagId">Tag to set metadata to</param>
        /// <param name="tagDisplayName">Tag displayName</param>
        /// <param name="metadata">clientMetadata</param>
        /// <param name="responsecode">Responsecode.</param>
        public void SetPartitionMetadata(string projectId, string tagId, string tagDisplayName, PartitionMetadata metadata, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = TagInfoUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            AddUrlSegment(request, "tagId", tagId);

            request.AddJsonBody(new PartitionMetadataCommand
            {
                clientMetadata = metadata,
                displayName = tagDisplayName
            });
            Execute(request, out responsecode);
        }

        /// <summary>
        /// Create a new tag in the project
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="name">Name of the new tag</param>
        /// <param name="metadata">clientMetadata</param>
        /// <param name="responsecode">Responsecode.</param>
        public PartitionTag CreateProjectPartitionTag(string projectId, string name, PartitionMetadata metadata, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.POST,
                Resource = TagsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            request.AddJsonBody(new PartitionTagBase
            {
                displayName = name,
                category = TagCategory.Partition,
                clientMetadata = metadata
            });

            return Execute<PartitionTag>(request, out responsecode);
        }

        /// <summary>
        /// Create a new tag in the project
        /// </summary>
        /// <param name="projectId">The projectId</param>
        /// <param name="name">Name of the new tag</param>
        /// <param name="metadata">clientMetadata</param>
        /// <param name="responsecode">Responsecode.</param>
        public Tag CreateProjectTag(string projectId, string name, TagCategory category, string metadata, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.POST,
                Resource = TagsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, projectId);
            request.AddJsonBody(new TagBase
            {
                displayName = name,
                clientMetadata = metadata,
                category = category
            });

            return Execute<Tag>(request, out responsecode);
        }


        /// <summary>
        /// Gets a project tag.
        /// </summary>
        /// <param name="tagId">The tagId.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public Tag GetProjectTag(string tagId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = TagsIDUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "id", tagId);

            return Execute<Tag>(request, out responsecode);
        }

        /// <summary>
        /// Deletes a project tag.
        /// </summary>
        /// <param name="tagId">The tag id.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public void DeleteProjectTag(string tagId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.DELETE,
                Resource = TagsIDUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "id", tagId);

            Execute(request, out responsecode);
        }

        /// <summary>
        /// Mark a file as imported (into a 3d model)
        /// </summary>
        /// <param name="fileId">The file id.</param>
        /// <param name="importedintofileid">The fileId of the 3d model.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        /// <returns></returns>
        public FileWithMetaData MarkAsImported(string fileId, string importedintofileid, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = MarkAsImportedUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "fileId", fileId);
            request.AddJsonBody(new ImportedIntoModel()
            {
                importedIntoFileId = importedintofileid
            });
            return Execute<FileWithMetaData>(request, out responsecode);
        }

        /// <summary>
        /// Tag project files with a project tag.
        /// </summary>
        /// <param name="tagId">The tag id.</param>
        /// <param name="filesIds">The files ids.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public void TagProjectFiles(string tagId, List<string> filesIds, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = TagsTagUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "id", tagId);
            // The body is an object with a filesIds property, while UnTagProjectFiles sends the
            // bare list.
            request.AddJsonBody(new
            {
                filesIds
            });

            Execute(request, out responsecode);
        }

        /// <summary>
        /// UnTag project files with a project tag.
        /// </summary>
        /// <param name="tagId">The tag id.</param>
        /// <param name="filesIds">The files ids.</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public void UnTagProjectFiles(string tagId, List<string> filesIds, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = TagsUnTagUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "id", tagId);
            request.AddJsonBody(filesIds);

            Execute(request, out responsecode);
        }


        /// <summary>
        /// Notifies the online viewer to update a 2d model
        /// </summary>
        /// <param name="fileIds">List of 2d model files to update</param>
        /// <param name="epsgId">Epsg Id for the coordinate system used</param>
        /// <param name="description">Description</param>
        /// <param name="logicalId">Logical Id</param>
        /// <param name="responsecode">The responsecode received from the server.</param>
        public ModelsUpdate NotifyOnlineViewer2dModelUpdate(List<string> fileIds, int epsgId, string description, string logicalId, out int responsecode)
        {
            var m = new ModelParts
            {
                modelParts = fileIds.Select(fileId => new ModelPart
                {
                    fileId = fileId,
                    type = "Model2D",
                    coordinateSystem = "EPSG:" + epsgId.ToString(),
                    description = description,
                    logicalId = logicalId
                }).ToList()
            };

            RestRequest request = new RestRequest
            {
                Method = Method.POST,
                Resource = NotifyOnlineViewer2dModelUpdateUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);

            request.AddJsonBody(m);

            return Execute<ModelsUpdate>(request, out responsecode);

        }

        public ModelUpdateStatus GetWorkflowStatus(string workflowId, out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = WorkflowsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            AddUrlSegment(request, "workflowId", workflowId);
            return Execute<ModelUpdateStatus>(request, out responsecode);
        }

        /// <summary>
        /// Notifies the online viewer to update a 3d model
        /// </summary>
        /// <param name="fileIds">List of 3d model files to update</param>
        /// <param name="epsgId">Epsg Id for the coordinate system used</param>
        /// <param name="description">Description</param>
        /// <param name="logicalId">Logical Id</param>
        /// <param name="offsetX">Offset in X coordinate</param>
        /// *<param name="offsetY">Offset in Y coordinate</param>
        /// * <param name="responsecode">The responsecode received from the server.</param>
        public void NotifyOnlineViewer3dModelUpdate(List<string> fileIds, int epsgId, string description, string logicalId, double offsetX, double offsetY, out int responsecode)
        {
            var m = new ModelParts3d
            {
                modelParts = fileIds.Select(fileId => new ModelPart3d
                {
                    fileId = fileId,
                    type = "Model3D",
                    coordinateSystem = "EPSG:" + epsgId.ToString(),
                    description = description,
                    logicalId = logicalId,
                    offset = new MapOffset() { x = offsetX, y = offsetY, z = 0.0 }
                }).ToList()
            };

            RestRequest request = new RestRequest
            {
                Method = Method.PUT,
                Resource = NotifyOnlineViewer3dModelUpdateUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);

            request.AddJsonBody(m);

            Execute(request, out responsecode);
        }

        /// <summary>
        /// Find a file in webapp
        /// </summary>
        /// <param name="someFile">The file</param>
        public void FindFileInWebApp(FileWithMetaData someFile)
        {
            string url;
            // Tenant directory files use a URL without a project id.
            if (ProjectId == GlobalProjectId)
            {
                url = TerSettings.VmpBaseUrl + UserDirFileInWebAppQueryTemplate
                                                .Replace("{tenantId}", TenantUniqueId)
                                                .Replace("{tagId}", TagId)
                                                .Replace("{fileId}", someFile.metadata.id);
            }
            else
            {
                url = TerSettings.VmpBaseUrl + ProjectFileInWebAppQueryTemplate
                    .Replace("{tenantId}", TenantUniqueId)
                    .Replace("{projectId}", ProjectId)
                    .Replace("{tagId}", TagId)
                    .Replace("{fileId}", someFile.metadata.id);
            }

            Process.Start(url);
        }

        [MarkForNullCheck]
        private MemoryStream DownloadSignatureFileIfLocalFileIsWrong(FileWithMetaData localCachedFile, FileWithMetaData remoteFileToUpdate, Stream signatureStreamOld, out int responsecode)
        {
            try
            {
                // The local signature can be reused only if the cached revision equals the remote
                // one and the signature was built from content whose hash equals the cached md5.
                if (signatureStreamOld != null && localCachedFile != null && localCachedFile.metadata.rev == remoteFileToUpdate.metadata.rev)
                {
                    var oldSignature = new SignatureReader(signatureStreamOld, null).ReadSignature();
                    if (oldSignature.Metadata.BaseFileHash == localCachedFile.metadata.md5)
                    {
                        responsecode = (int)HttpStatusCode.OK;
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unreadable signatures are reported with code 461 and then replaced by a
                // download, not rethrown.
                responsecode = 461;
                Telemetry.TrackException("DownloadSignatureFileForUnversionedUpload", ex, responsecode);
            }

            var downBlobSignatureInputFile = RequestDownloadBlobUrls(remoteFileToUpdate.metadata.id, out responsecode);
            MemoryStream downSignatureFileStream = null;
            try
            {
                downSignatureFileStream = new MemoryStream();
                var downBlobSignature = new Blob(downBlobSignatureInputFile.blobSignatureUrl);

                //Task.Run is a workaround for large files (>4GB) where differential upload fails, if string signature is calculated in this method.
                Task.Run(() => downBlobSignature.DownloadAsync(downSignatureFileStream)).Wait();
                return downSignatureFileStream;
            }
            catch
            {
                downSignatureFileStream?.Close();
                // Download failures set 461 and rethrow. The stream is closed so the caller never
                // receives a partial signature.
                responsecode = 461;
                throw;
            }
        }


        /// <summary>
        /// Fetches the server's signature for a file into the local .GC folder and returns the
        /// download metadata. The signature is staged in a temp file and promoted once the stream
        /// is closed.
        /// </summary>
        public FileWithMetaData DownloadSignatureFileForVersionedLock(FileWithMetaData checkThisFileForLock, string projectLocalRootPath, out int responsecode)
        {
            string fullPathToFile = GetFullPathInsideProjectLocalRootPath(checkThisFileForLock, projectLocalRootPath);
            string signatureFile = GetPathToSignatureFile(fullPathToFile);
            string tempSignatureFile = GetPathToTempSignatureFile(fullPathToFile);

            string gcFolder = GetPathToGCFolder(fullPathToFile);
            if (!Directory.Exists(gcFolder))
            {
                Directory.CreateDirectory(gcFolder);
            }

            var downBlobSignatureInputFile = RequestDownloadBlobUrls(checkThisFileForLock.metadata.id, out responsecode); //Fetching key to ensure we can send back a checkin/checkout error messsage
            try
            {
                using (var downSignatureFileStream = new FileStream(tempSignatureFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    var downBlobSignature = new Blob(downBlobSignatureInputFile.blobSignatureUrl);

                    //Task.Run is a workaround for large files (>4GB) where differential upload fails, if string signature is calculated in this method.
                    Task.Run(() => downBlobSignature.DownloadAsync(downSignatureFileStream)).Wait();
                }
            }
            catch
            {
                // 461 marks a failed signature download; the exception still propagates and the
                // temp file is left unpromoted.
                responsecode = 461;
                throw;
            }

            ReplaceLocalFile(tempSignatureFile, signatureFile);
            return downBlobSignatureInputFile;
        }

        /// <summary>
        /// Convenience method to compress a file. 
        /// </summary>
        /// <param name="sourceFileStream">The source file input stream.</param>
        /// <param name="compressedFileStream">Name of compressed.</param>
        /// <exception cref="System.IO.FileNotFoundException">File not found.</exception>
        public static void CompressFile(FileStream sourceFileStream, FileStream compressedFileStream)
        {
            sourceFileStream.Seek(0, SeekOrigin.Begin);
            // The target is truncated first so output from an earlier, longer run cannot remain.
            compressedFileStream.SetLength(0);
            //Special logic for large files -> Dont allocate a MemoryStream for this.
            if (sourceFileStream.Length > int.MaxValue)
            {
                GzipRsyncable.Compress(sourceFileStream, compressedFileStream);
            }
            else
            {
                using (MemoryStream compressedMemoryStream = new MemoryStream())
                {
                    GzipRsyncable.Compress(sourceFileStream, compressedMemoryStream);
                    compressedMemoryStream.WriteTo(compressedFileStream);
                }
                
            }
        }

        /// <summary>
        /// Convenience method to compress a file located somwhere.
        /// </summary>
        /// <param name="pathToSourceFile">Name of the file.</param>
        /// <param name="pathToCompressedFile">Name of compressed file to create.</param>
        public static void CompressFile(string pathToSourceFile, string pathToCompressedFile)
        {
            string sourceFolder = Path.GetDirectoryName(pathToCompressedFile);
            // Only the target folder is created; the source file must already exist or FileStream
            // throws.
            if (!Directory.Exists(sourceFolder)) //If the file does not exist create it so we can generate delta with this empty
            {
                Directory.CreateDirectory(sourceFolder);
            }

            using (var compressedFileStream = new FileStream(pathToCompressedFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (var sourceFileStream = new FileStream(pathToSourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    CompressFile(sourceFileStream, compressedFileStream);
                }
            }
        }


        /// <summary>
        /// Gets the name of the pathname of file extension in GC folder.
        /// </summary>
        /// <param name="pathToFile">The path to file.</param>
        /// <param name="fileExtension">The extension of the files in GC folder to generate pathname for.</param>
        /// <returns></returns>
        private static string GetPathInGcFolderWithNewExtension(string pathToFile, string fileExtension)
        {
            // Companion files live in a .GC folder beside the file. For example, C:\p\a.dwg with
            // .sig gives C:\p\.GC\a.dwg.sig. A bare file name gives .GC\a.dwg.sig.
            var folder = Path.GetDirectoryName(pathToFile);
            if (String.IsNullOrEmpty(folder))
                return Path.Combine(GmiConnectedFolder, Path.GetFileName(pathToFile) + fileExtension);
            else
                return Path.Combine(folder, GmiConnectedFolder, Path.GetFileName(pathToFile) + fileExtension);
        }

        public static string GetPathToSignatureFile(string pathToFile)
        {
            return GetPathInGcFolderWithNewExtension(pathToFile, SignatureExtension);
        }

        public static string GetPathToTempSignatureFile(string pathToFile)
        {
            // For example, C:\p\a.dwg gives C:\p\.GC\a.dwg.sig.tmp.
            return GetPathToSignatureFile(pathToFile) + TempExtension;
        }

        public static string GetPathToPatchFile(string pathToFile)
        {
            return GetPathInGcFolderWithNewExtension(pathToFile, PatchExtension);
        }

        public static string GetPathToGZipFile(string pathToFile)
        {
            return GetPathInGcFolderWithNewExtension(pathToFile, GZipExtension);
        }

        public static string GetPathToTempFile(string pathToFile)
        {
            // Unlike the other helpers this stays beside the file, not in .GC. For example, a.dwg
            // gives a.dwg.tmp.
            return pathToFile + TempExtension;
        }

        public static string GetPathToGCFolder(string pathToFile)
        {
            return Path.Combine(Path.GetDirectoryName(pathToFile), GmiConnectedFolder);
        }

        /// <summary>
        /// A signature counts as stale when the file was written after it, or when either file is
        /// missing.
        /// </summary>
        public bool IsSignatureFileUpToDate(string pathToFile)
        {
            string signatureFile = GetPathToSignatureFile(pathToFile);
            if (!File.Exists(signatureFile) || !File.Exists(pathToFile))
            {
                return false;
            }

            if (File.GetLastWriteTime(pathToFile) > File.GetLastWriteTime(signatureFile))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generates a patch file which is an rsync difference between the signature file and the source file.
        /// </summary>
        private void BuildDelta(Stream deltaStream, Stream signatureStream, Stream sourceFileStream)
        {
            try
            {

                // Truncating the delta and rewinding both inputs makes the method safe to call on
                // streams that were already used.
                deltaStream.SetLength(0);
                sourceFileStream.Seek(0, SeekOrigin.Begin);
                signatureStream.Seek(0, SeekOrigin.Begin);
                var deltaBuilder = new DeltaBuilder(4194304);
                var signatureReader = new SignatureReader(signatureStream, null);
                // 1048576 bytes is 1 MiB. The decorator combines consecutive copy operations
                // before they are written to the delta.
                var writer = new AggregateCopyOperationsDecorator(new BinaryDeltaWriter(deltaStream, 1048576));
                deltaBuilder.BuildDelta(sourceFileStream, signatureReader, writer);
            }
            catch(Exception ex)
            {
                Telemetry.TrackException("BuildDelta", ex, 412);
                throw;
            }
        }

        /// <summary>
        /// Writes the rsync signature of the source stream into the signature stream.
        /// </summary>
        private void CreateSignatureFile(Stream signatureStream, Stream sourceFileStream)
        {
            // Truncate and rewind, so the signature always covers the whole source from its first
            // byte.
            signatureStream.SetLength(0);
            sourceFileStream.Seek(0, SeekOrigin.Begin);

            var sigBuilder = new SignatureBuilder();
            var writer = new SignatureWriter(signatureStream);
            sigBuilder.Build(sourceFileStream, writer);
        }


        public NvdbContract GetNvdbProject(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = NvdbProjectUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            return Execute<NvdbContract>(request, out responsecode);
        }


        public NvdbContracts GetNvdbProjects(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = NvdbProjectsUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);
            AddProjectIdToUrl(request, ProjectId);
            return Execute<NvdbContracts>(request, out responsecode);
        }
        public NvdbUserToken GetNvdbUserToken(out int responsecode)
        {
            RestRequest request = new RestRequest
            {
                Method = Method.GET,
                Resource = NvdbUserTokenUriTemplate
            };
            AddUrlSegment(request, "tenantId", TenantUniqueId);

            var userToken = Execute<NvdbUserToken>(request, out responsecode);
            // isValid is true only for a 200 response.
            if(responsecode == (int)HttpStatusCode.OK)
            {
                userToken.isValid = true;
            }
            else
            {
                userToken.isValid = false;
            }

            return userToken;
        }
    }
}
