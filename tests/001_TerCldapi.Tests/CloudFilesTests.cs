/*
 * Checks the sync facade's static Cld_Integration calls against the server fixture. Each test
 * writes files into a fresh partition folder, then uploads, locks, renames, tags or browses them
 * through the facade. It checks the outcome either in the server's JSON answers or in a second
 * local copy that a separate Cld_WorkerClass syncs down. The constructor opens the facade's
 * project on the new folders before each test, and Dispose closes it afterwards. The ignore
 * filters and tenant are set once per process, guarded by s_signedIn. Eventually polls for results
 * that arrive asynchronously, such as finished workflows, server events and grid reloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using TerCldapi;
using TerCldapi.ApiModels;
using TerCldapi.UI;
using Xunit;

/// <summary>
/// The field program's calls on the facade against the data server stand-in: each test opens a
/// fresh local copy of the partition Area1 of the project p-site, signed in as Ada.
/// </summary>
public class CloudFilesTests : IClassFixture<CloudFilesTests.Session>, IDisposable
{
    /// <summary>
    /// The server for the class; at its end the facade's sync loop stops too, as it does when
    /// the field program exits (the runner unloads the test domain instead).
    /// </summary>
    public class Session : FileSyncServer
    {
        /// <summary>
        /// Stops the facade's background tasks before base.Dispose shuts the server down, so the
        /// worker's loop is no longer running when the server goes away.
        /// </summary>
        public override void Dispose()
        {
            Cld_Integration.GetWorker().StopBackgroundTasks();
            base.Dispose();
        }
    }

    /// <summary>
    /// These ids also appear in the request paths the tests build for _server.Get and PutAsBo, so
    /// changing one changes those URLs as well.
    /// </summary>
    const string Tenant = "t-demo", Project = "p-site", Partition = "tag-area1";
    /// <summary>
    /// The field is static because xUnit builds a new instance of this class for every test.
    /// Without it, the filters and tenant would be set again on each construction instead of once
    /// per process.
    /// </summary>
    static bool s_signedIn;
    readonly FileSyncServer _server;
    readonly string _projectFolder, _partition;

    /// <summary>
    /// Runs before every test. Each test gets its own project folder with the partition folder
    /// Area1 inside it. The .User7 folder lies beside the project folder; .MachineControl and
    /// .VisualizationTools lie inside it.
    /// </summary>
    public CloudFilesTests(Session server)
    {
        _server = server;
        _projectFolder = NewFolder();
        _partition = Path.Combine(_projectFolder, "Area1");
        if (!s_signedIn)
        {
            // Files matching *.tmp and the connected-folder directory are excluded from syncing.
            Cld_Integration.SetFileIgnoreFilter(new List<string> { "*.tmp" });
            Cld_Integration.SetDirectoryIgnoreFilter(new List<string> { CldApi.GmiConnectedFolder });
            Cld_Integration.SetTenantUniqueId(Tenant);
            s_signedIn = true;
        }
        // From here on, the facade's calls in this test work on these folders until Dispose closes
        // the project.
        Cld_Integration.SetProjectAndPartition(Project, _projectFolder, Partition, _partition, Path.Combine(Path.GetDirectoryName(_projectFolder), ".User7"),
            Path.Combine(_projectFolder, ".MachineControl"), Path.Combine(_projectFolder, ".VisualizationTools"));
    }

    /// <summary>
    /// Closing here frees the facade so the next test's constructor can open its own, different
    /// folders.
    /// </summary>
    public void Dispose()
    {
        Cld_Integration.CloseProject();
    }

    [Fact]
    public void NewFileIsDownloadedIntoAnotherCopyOfThePartition()
    {
        // The GUID in the name keeps files from different tests and runs apart on the shared
        // server.
        string file = Write("new-" + Guid.NewGuid() + ".txt", "first");

        // UploadNewFiles returns the files it uploaded, and exactly the one given is expected
        // back. InAnotherCopy then syncs a brand-new folder down and reads the file from there.
        Assert.Equal(new[] { file }, Cld_Integration.UploadNewFiles(new List<string> { file }, out int responsecode));
        Assert.Equal(200, responsecode);
        Assert.Equal("first", File.ReadAllText(InAnotherCopy(file)));
    }

    [Fact]
    public void CheckedOutFileIsUploadedAtCheckIn()
    {
        string file = Upload("edit-" + Guid.NewGuid() + ".txt", "before");

        // The file is locked before it is edited. UnlockFile with true then checks the edit in:
        // afterwards the lock is gone and the server's md5 matches the file on disk.
        Cld_Integration.LockFile(file, out _);
        Assert.Equal(LockStatus.LockedByMe, Cld_Integration.GetLockStatus(file, out string lockedBy, out _, out _, out _));
        Assert.Equal("u-ada", lockedBy);
        File.WriteAllText(file, "after the edit");
        Cld_Integration.UnlockFile(file, true, out int responsecode);

        Assert.Equal(200, responsecode);
        Assert.Equal(LockStatus.NotLocked, Cld_Integration.GetLockStatus(file, out _, out _, out _, out _));
        // The hash is the Base64 text of the MD5 of the local bytes, the same form the metadata
        // JSON holds.
        string md5 = Convert.ToBase64String(MD5.Create().ComputeHash(File.ReadAllBytes(file)));
        Assert.Contains($"\"md5\":\"{md5}\"", _server.Get($"{Tenant}/projects/{Project}/files/{Id(file)}/metadata"));
    }

    [Fact]
    public void ChangedLargeFileReachesTheOtherCopy()
    {
        // Builds 3 MiB (3,145,728 bytes) from a Random seeded with 7, so the content is the same
        // on every run.
        var content = new byte[3 * 1024 * 1024];
        new Random(7).NextBytes(content);
        string file = Path.Combine(_partition, "large-" + Guid.NewGuid() + ".bin");
        File.WriteAllBytes(file, content);
        Cld_Integration.UploadNewFiles(new List<string> { file }, out _);
        // The second copy is made before the change. The later sync into the same folder must
        // therefore update an existing file rather than create a new one.
        string copy = InAnotherCopy(file);

        Cld_Integration.LockFile(file, out _);
        content[1000000] ^= 0xff;
        File.WriteAllBytes(file, content);
        Cld_Integration.UnlockFile(file, true, out _);

        // Passing copy reuses that folder: the file's directory is Area1, and its parent is the
        // project folder. The one byte flipped at offset 1,000,000 must arrive there.
        Assert.Equal(content, File.ReadAllBytes(InAnotherCopy(file, copy)));
    }

    [Fact]
    public void FileCheckedOutByAnotherUserCanOnlyBeUnlockedByForce()
    {
        string file = Upload("other-" + Guid.NewGuid() + ".txt", "Bo's");
        // Sends a raw PUT with the second user's token to the project's unversioned lock endpoint,
        // so another user now holds the file.
        PutAsBo("files/lock/unversioned", $"{{\"files\":[{{\"id\":\"{Id(file)}\"}}]}}");

        // Locking a file held by another user throws. The status then reports LockedByOther, with
        // that user's display name in the second out parameter.
        Assert.ThrowsAny<Exception>(() => Cld_Integration.LockFile(file, out _));
        Assert.Equal(LockStatus.LockedByOther, Cld_Integration.GetLockStatus(file, out _, out string name, out _, out _));
        Assert.Equal("Bo Example", name);

        // The forced unlock clears the other user's lock and answers 200.
        Cld_Integration.UnlockFileForced(file, out int responsecode);
        Assert.Equal(200, responsecode);
        Assert.Equal(LockStatus.NotLocked, Cld_Integration.GetLockStatus(file, out _, out _, out _, out _));
    }

    [Fact]
    public void RenamedAndDeletedFilesGoFromTheServerToo()
    {
        string name = Guid.NewGuid().ToString();
        string file = Upload(name + ".txt", "to rename");
        string renamed = Path.Combine(_partition, name + "-renamed.txt");

        // The file is locked before RenameFile. The rename is checked both on disk and in the
        // project listing on the server.
        Cld_Integration.LockFile(file, out _);
        Cld_Integration.RenameFile(file, renamed, out _);
        Assert.True(File.Exists(renamed) && !File.Exists(file));
        Assert.Contains(name + "-renamed.txt", _server.Get($"{Tenant}/projects/{Project}"));

        // DeleteFile answers 204 and removes the local file. Checking the listing for the bare
        // GUID covers both the old and the new name.
        Cld_Integration.DeleteFile(renamed, out int responsecode);
        Assert.Equal(204, responsecode);
        Assert.False(File.Exists(renamed));
        Assert.DoesNotContain(name, _server.Get($"{Tenant}/projects/{Project}"));
    }

    [Fact]
    public void FileIsSentToTheViewerAndMarkedAsImported()
    {
        string file = Upload("model-" + Guid.NewGuid() + ".txt", "2D model");
        string into = Upload("layer-" + Guid.NewGuid() + ".aly", "layer");
        string fileId = Id(file);

        // The returned update id is polled until Get2dModelUpdateStatus reports Success.
        string updateId = Cld_Integration.NotifyOnlineViewer2dModelUpdate(new List<string> { file }, 3006, "", null, out _);
        Assert.True(Eventually(() => Cld_Integration.Get2dModelUpdateStatus(updateId, out _) == WorkflowStatus.Success));

        // After tagging for import into .MachineControl, the worker's ImportFiles side picks the
        // file up asynchronously. The test therefore waits until that remote project lists the id
        // before marking the file as imported into the layer file.
        Cld_Integration.TagFiles(new List<string> { file }, Project, TagCategory.Import, ".MachineControl", out _);
        var machineControl = Cld_Integration.GetWorker().ImportFiles;
        Assert.True(Eventually(() => machineControl.FindFileInProjectById(machineControl.GetRemoteProject(), fileId) != null));
        Cld_Integration.MarkAsImported(fileId, Id(into), out int responsecode);

        Assert.Equal(200, responsecode);
        // The metadata names the target file under importedToFileName.
        Assert.Contains($"\"importedToFileName\":\"{Path.GetFileName(into)}\"", _server.Get($"{Tenant}/projects/{Project}/files/{fileId}/metadata"));
    }

    [Fact]
    public void PartitionVersionIsKeptInItsTag()
    {
        // Version 8 is read back as versionMajor. The partition must also appear as a tag among
        // the project's accessible partitions, and exactly one user directory tag, tag-user7, is
        // expected.
        Cld_Integration.SetPartitionVersion(Project, Partition, 8, out _);

        Assert.Equal(8, Cld_Integration.GetPartitionInfo(Project, Partition, out _).clientMetadata.versionMajor);
        Assert.Contains(Cld_Integration.GetAllAccessibleProjectPartitions(out _), p => p.projectId == Project && p.tags.Any(t => t.id == Partition));
        Assert.Equal("tag-user7", Cld_Integration.GetUserDirectoryTags(out _).Single().id);
    }

    [Fact]
    public void IncludeFolderDialogListsThePartitionsFoldersAndTheProjectClosesAfterIt()
    {
        // rows and changed are written on the UI thread and read after Join, which orders the
        // writes before the reads. changed starts as true, so Assert.False proves the dialog
        // itself returned false.
        var rows = new List<string>();
        bool changed = true;
        // The field program's UI thread: the dialog leaves its synchronisation context on it, and
        // closing the project there afterwards must still finish.
        var ui = new Thread(() =>
        {
            // The WinForms timer ticks on this thread's message loop, which the dialog runs. Every
            // 500 ms it looks for the open IncludeFolderForm. Once found, it stops, copies the
            // trimmed first column of the grid and closes the form, which lets
            // ShowIncludeFolderDialog return.
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<IncludeFolderForm>().FirstOrDefault();
                if (form != null)
                {
                    timer.Stop();
                    var grid = form.Controls.OfType<DataGridView>().Single();
                    rows.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells[0].Value).Trim()));
                    form.Close();
                }
            };
            timer.Start();
            // ShowIncludeFolderDialog blocks until the form closes. CloseProject then runs on the
            // same thread that ran the dialog.
            changed = Cld_Integration.ShowIncludeFolderDialog();
            Cld_Integration.CloseProject();
        }) { IsBackground = true };
        ui.Start();

        Assert.True(ui.Join(TimeSpan.FromSeconds(60)), "closing the project hangs");
        Assert.False(changed);
        // The rows are expected in the grid's own order.
        Assert.Equal(new[] { "Area1", "Pictures", "Field Registration" }, rows);
    }

    [Fact]
    public void FileBrowserListsTheCloudFiles()
    {
        string file = Upload("browse-" + Guid.NewGuid() + ".txt", "listed");

        // NoDocumentsOpen answers every prompt with yes, allows every file operation and collects
        // no related files, so the browser is never held up by the host.
        var browser = Cld_Integration.StartFileBrowserUi(new NoDocumentsOpen());
        try
        {
            var grid = browser.Controls.OfType<TerGridView>().Single();
            // The pane reloads when the host makes it active; the upload reaches the list once
            // the server's event has.
            Assert.True(Eventually(() =>
            {
                // Switching PaneIsActive off and on forces a reload on every poll. Column 1 holds
                // the file name, and column 3 must read "Project".
                browser.PaneIsActive = false;
                browser.PaneIsActive = true;
                return grid.Rows.Cast<DataGridViewRow>().Any(row => (string)row.Cells[1].Value == Path.GetFileName(file) && (string)row.Cells[3].Value == "Project");
            }));
        }
        finally
        {
            // The finally block stops the browser UI even when the assertion fails.
            Cld_Integration.StopFileBrowserUi();
        }
    }

    [Fact]
    public void LocalPathsFollowThisSystemsSeparators()
    {
        // These are pure path functions, so no server is involved. Stored paths use backslashes,
        // local paths use the system's separator, and GetRelativePath returns the backslash form.
        string root = Path.Combine(Path.GetTempPath(), "p");
        var file = new FileWithMetaData { metadata = new Metadata { name = "a.dwg", path = "Area1\\sub" } };

        Assert.Equal(Path.Combine(root, "Area1", "sub", "a.dwg"), CldApi.GetFullPathInsideProjectLocalRootPath(file, root));
        Assert.Equal(Path.Combine(root, "Area1", CldApi.GmiConnectedFolder, "a.dwg.sig"), CldApi.GetPathToSignatureFile(Path.Combine(root, "Area1", "a.dwg")));
        Assert.Equal("Area1\\sub", CldApi.GetRelativePath(Path.Combine(root, "Area1", "sub", "a.dwg"), root));
        Assert.False(CldApi.IsFilePathTooLong(Path.Combine(root, "a.dwg")));
        // A 240-character folder name makes the path count as too long, while root plus a.dwg does
        // not. A stored path of ".." is rejected with Exception.
        Assert.True(CldApi.IsFilePathTooLong(Path.Combine(root, new string('x', 240), "a.dwg")));
        Assert.Throws<Exception>(() => CldApi.GetFullPathInsideProjectLocalRootPath(new FileWithMetaData { metadata = new Metadata { name = "a", path = ".." } }, root));
    }

    /// <summary>
    /// The file's id as this copy synced it.
    /// </summary>
    static string Id(string file)
    {
        // The id is read from the facade worker's local cache, so the file must already have been
        // uploaded or synced through the facade.
        return Cld_Integration.GetWorker().FindFileInLocalCache(file).metadata.id;
    }

    string Write(string name, string text)
    {
        string file = Path.Combine(_partition, name);
        File.WriteAllText(file, text);
        return file;
    }

    string Upload(string name, string text)
    {
        string file = Write(name, text);
        // The response code is discarded here; tests that check it call UploadNewFiles themselves.
        Cld_Integration.UploadNewFiles(new List<string> { file }, out _);
        return file;
    }

    /// <summary>
    /// The file's path in a second copy of the partition (a new one, or the given one), after
    /// that copy synced down.
    /// </summary>
    string InAnotherCopy(string file, string copiedFile = null)
    {
        // A null copiedFile gets a new folder. Otherwise, two GetDirectoryName steps go from the
        // file up through Area1 to the project folder.
        string projectFolder = copiedFile == null ? NewFolder() : Path.GetDirectoryName(Path.GetDirectoryName(copiedFile));
        // A separate worker on the same server URL keeps its own cache and sync state, apart from
        // the facade's.
        var worker = new Cld_WorkerClass(_server.Url);
        try
        {
            worker.SetTenantUniqueId(Tenant);
            worker.InitializeProjectFiles(Project, projectFolder, Partition, Path.Combine(projectFolder, "Area1"), out _);
            // The down-sync must report success. The returned path is only built here, and the
            // caller's read shows whether the file arrived.
            Assert.True(worker.DownSyncProjectFiles(out _, null, null));
            return Path.Combine(projectFolder, "Area1", Path.GetFileName(file));
        }
        finally
        {
            // Closing the project and stopping the background tasks keeps this extra worker from
            // outliving the helper.
            worker.CloseProject();
            worker.StopBackgroundTasks();
        }
    }

    void PutAsBo(string path, string body)
    {
        using (var client = new WebClient())
        {
            // The bearer token makes the server treat this request as coming from the second user.
            client.Headers.Add("Authorization", "Bearer token-bo");
            client.Headers.Add("Content-Type", "application/json");
            client.UploadString($"{_server.Url}{Tenant}/projects/{Project}/{path}", "PUT", body);
        }
    }

    static string NewFolder()
    {
        // Each call gets a unique parent folder holding "site". The constructor's .User7 folder
        // therefore lands beside "site" in that same parent.
        return Path.Combine(Path.GetTempPath(), "cld-" + Guid.NewGuid(), "site");
    }

    static bool Eventually(Func<bool> condition)
    {
        // Polls up to 50 times with 100 ms pauses (about 5 seconds), then evaluates the condition
        // once more for the result. The condition can run up to 51 times, so any side effects in
        // it, such as the pane toggling, repeat.
        for (int i = 0; i < 50 && !condition(); i++)
        {
            Thread.Sleep(100);
        }
        return condition();
    }

    /// <summary>
    /// A host with no documents open: nothing to save or close, no related files.
    /// </summary>
    class NoDocumentsOpen : IFileBrowserUICallback
    {
        /// <summary>
        /// IntPtr.Zero gives the browser no owner window.
        /// </summary>
        public IntPtr HWND => IntPtr.Zero;
        public void ShowLockInfoPanelNearUi(string fileName) { }
        public bool PromptSave(string fileName) => true;
        public bool PromptCloseDb(string fileName) => true;
        public List<string> CollectRelatedFiles(string fileName) => new List<string>();
        public bool IsFileOperationsAllowed(string file) => true;
        public bool IsUsingContractPosts() => false;
        public void Dispose() { }
    }
}
