// Host stand-in command for 001_TerCldapi: does the field program's part of the cloud file sync.
// It signs in to the data server at TER_DATA_API_URL (token TER_ACCESS_TOKEN), sets the tenant and
// the ignore filters, opens a project partition, then runs the given steps through the static
// facade Cld_Integration and prints each result. Steps are separated by "+".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using TerCldapi;
using TerCldapi.ApiModels;

namespace Host
{
    public class CloudFilesCommand : ICommand
    {
        public string Name => "cloudfiles";

        public string Usage => "<tenant> <project> <partitionId> <projectFolder> <partitionFolder> [step [args]] [+ step [args]]...\n"
            + "      steps: sync | files | upload-new <file>... | upload <file> | download <file> | lock <file>... | unlock <file>... | unlock-keep <file>...\n"
            + "      | unlock-forced <file> | unlock-all | rename <file> <newPath> | delete <file> | status <file> | sync-status | events | wait\n"
            + "      | start-sync | stop-sync | sleep <seconds> | tags | tag <category> <name> <file>... | partition-version <n> | metadata\n"
            + "      | notify-2d <file>... | mark-imported <fileId> <intoFileId> | include-folders | import-files | files-overview | file-browser\n"
            + "      | open-only | user-directory <tagId> <folder> | logout | close   (files are paths; the user directory is <projectFolder>/../.User7, imports in <projectFolder>/.MachineControl)";

        delegate object Step(string[] args, out int responsecode);

        public int Run(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: cloudfiles " + Usage);
                return 2;
            }
            string project = args[1], partitionId = args[2];
            string projectFolder = Path.GetFullPath(args[3]), partitionFolder = Path.GetFullPath(args[4]);
            var steps = new Dictionary<string, Step>
            {
                ["sync"] = (string[] a, out int rc) => { rc = 200; return new { project = Cld_Integration.GetProjectFiles(null, null), userDirectory = Cld_Integration.GetUserDirectoryFiles(null, null) }; },
                ["files"] = (string[] a, out int rc) => { rc = 200; return Directory.GetFiles(projectFolder, "*", SearchOption.AllDirectories).Where(f => !f.Contains(CldApi.GmiConnectedFolder)).OrderBy(f => f); },
                ["upload-new"] = (string[] a, out int rc) => Cld_Integration.UploadNewFiles(a.Select(Path.GetFullPath).ToList(), out rc),
                ["upload"] = (string[] a, out int rc) => { Cld_Integration.UploadFile(Path.GetFullPath(a[0]), out rc); return null; },
                ["download"] = (string[] a, out int rc) => { Cld_Integration.DownloadFile(Path.GetFullPath(a[0]), out rc); return null; },
                ["lock"] = (string[] a, out int rc) => Cld_Integration.LockFiles(a.Select(Path.GetFullPath).ToList(), out rc),
                ["unlock"] = (string[] a, out int rc) => { Cld_Integration.UnlockFiles(a.Select(Path.GetFullPath).ToList(), true, out rc); return null; },
                ["unlock-keep"] = (string[] a, out int rc) => { Cld_Integration.UnlockFiles(a.Select(Path.GetFullPath).ToList(), false, out rc); return null; },
                ["unlock-forced"] = (string[] a, out int rc) => { Cld_Integration.UnlockFileForced(Path.GetFullPath(a[0]), out rc); return null; },
                ["unlock-all"] = (string[] a, out int rc) => { Cld_Integration.UnlockAllFilesLockedByMe(out rc); return null; },
                ["rename"] = (string[] a, out int rc) => { Cld_Integration.RenameFile(Path.GetFullPath(a[0]), Path.GetFullPath(a[1]), out rc); return null; },
                ["delete"] = (string[] a, out int rc) => { Cld_Integration.DeleteFile(Path.GetFullPath(a[0]), out rc); return null; },
                ["status"] = (string[] a, out int rc) =>
                {
                    rc = 200;
                    var status = Cld_Integration.GetLockStatus(Path.GetFullPath(a[0]), out string by, out string name, out string principal, out string time);
                    return new { status = status.ToString(), lockedBy = by, lockedByDisplayName = name, lockTimeStamp = time, id = Cld_Integration.GetFileId(Path.GetFullPath(a[0])) };
                },
                ["sync-status"] = (string[] a, out int rc) => { rc = 200; return Cld_Integration.GetFileSyncStatus(); },
                ["events"] = (string[] a, out int rc) => { rc = 200; return Cld_Integration.GetStatusEvents().Select(e => $"{e.Type} {e.Status} {e.ResponseId}"); },
                ["wait"] = (string[] a, out int rc) =>
                {
                    int pending;
                    while ((pending = Cld_Integration.WaitForAllTasks(TimeSpan.FromMilliseconds(200), out rc)) > 0)
                    {
                    }
                    return pending;
                },
                ["start-sync"] = (string[] a, out int rc) => { rc = 200; Cld_Integration.StartSyncDir(); return null; },
                ["stop-sync"] = (string[] a, out int rc) => { rc = 200; Cld_Integration.StopSyncDir(); return null; },
                ["sleep"] = (string[] a, out int rc) => { rc = 200; System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(a[0]))); return null; },
                ["tags"] = (string[] a, out int rc) => new
                {
                    partitions = Cld_Integration.GetProjectPartitionTags(project, out rc),
                    allPartitions = Cld_Integration.GetAllAccessibleProjectPartitions(out rc),
                    userDirectories = Cld_Integration.GetUserDirectoryTags(out rc),
                },
                ["tag"] = (string[] a, out int rc) =>
                {
                    Cld_Integration.TagFiles(a.Skip(2).Select(Path.GetFullPath).ToList(), project, (TagCategory)Enum.Parse(typeof(TagCategory), a[0]), a[1], out rc);
                    return null;
                },
                ["partition-version"] = (string[] a, out int rc) =>
                {
                    Cld_Integration.SetPartitionVersion(project, partitionId, int.Parse(a[0]), out rc);
                    return Cld_Integration.GetPartitionInfo(project, partitionId, out rc);
                },
                ["metadata"] = (string[] a, out int rc) => Cld_Integration.GetProjectMetadata(out rc),
                ["notify-2d"] = (string[] a, out int rc) =>
                {
                    string updateId = Cld_Integration.NotifyOnlineViewer2dModelUpdate(a.Select(Path.GetFullPath).ToList(), 3006, "", null, out rc);
                    var status = Cld_Integration.Get2dModelUpdateStatus(updateId, out rc);
                    for (int i = 0; i < 50 && (status == WorkflowStatus.Scheduled || status == WorkflowStatus.InProgress); i++)
                    {
                        System.Threading.Thread.Sleep(100);
                        status = Cld_Integration.Get2dModelUpdateStatus(updateId, out rc);
                    }
                    return new { updateId, status = status.ToString() };
                },
                ["mark-imported"] = (string[] a, out int rc) => { Cld_Integration.MarkAsImported(a[0], a[1], out rc); return null; },
                ["include-folders"] = (string[] a, out int rc) => { rc = 200; return Cld_Integration.ShowIncludeFolderDialog(); },
                ["import-files"] = (string[] a, out int rc) => { rc = 200; return Cld_Integration.ShowImportFilesDialog(TagCategory.Partition, "Import files"); },
                ["files-overview"] = (string[] a, out int rc) =>
                {
                    rc = 200;
                    var files = Cld_Integration.ShowFilesOverviewDialog(new List<string>(), new List<string> { Path.Combine(partitionFolder, "Layer.aly") }, out string layer);
                    return new { files, layer };
                },
                ["file-browser"] = (string[] a, out int rc) => { rc = 200; RunFileBrowser(); return null; },
                ["open-only"] = (string[] a, out int rc) => { rc = 200; Cld_Integration.SetOnlyProjectAndPartition(project, projectFolder, partitionId, partitionFolder); return null; },
                ["user-directory"] = (string[] a, out int rc) => { rc = 200; Cld_Integration.SetUserDirectory(a[0], Path.GetFullPath(a[1])); return Cld_Integration.GetUserDirectoryFiles(null, null); },
                ["logout"] = (string[] a, out int rc) => { rc = 200; Cld_Integration.Logout(); return null; },
                ["close"] = (string[] a, out int rc) => { rc = 200; Cld_Integration.CloseProject(); return null; },
            };

            Cld_Integration.SetCallbacks((type, progress, title) => Console.WriteLine($"progress: {type} {progress:0.##} {title}"));
            Cld_Integration.SetFileIgnoreFilter(new List<string> { "*.tmp", "*.bak", "~$*" });
            Cld_Integration.SetDirectoryIgnoreFilter(new List<string> { CldApi.GmiConnectedFolder });
            Cld_Integration.SetTenantUniqueId(args[0]);
            try
            {
                Cld_Integration.SetProjectAndPartition(project, projectFolder, partitionId, partitionFolder,
                    Path.Combine(Path.GetDirectoryName(projectFolder), ".User7"), Path.Combine(projectFolder, ".MachineControl"), Path.Combine(projectFolder, ".VisualizationTools"));
            }
            catch (TerProAdmModule.Exceptions.ApiException e)
            {
                Console.WriteLine($"SetProjectAndPartition: {e.StatusCode} {e.Message}");
                return 1;
            }

            int failures = 0;
            foreach (var step in Split(args.Skip(5)))
            {
                int responsecode = 0;
                try
                {
                    object result = steps[step[0]](step.Skip(1).ToArray(), out responsecode);
                    Console.WriteLine($"{step[0]}: {responsecode}");
                    if (result != null)
                    {
                        Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine($"{step[0]}: {responsecode} {e.Message}");
                    failures++;
                }
            }
            // The field program keeps running, so its background tasks (a check-in) finish before it closes.
            steps["wait"](new string[0], out _);
            Cld_Integration.CloseProject();
            return failures == 0 ? 0 : 1;
        }

        static IEnumerable<string[]> Split(IEnumerable<string> args)
        {
            var step = new List<string>();
            foreach (string arg in args.Concat(new[] { "+" }))
            {
                if (arg != "+")
                {
                    step.Add(arg);
                }
                else if (step.Count > 0)
                {
                    yield return step.ToArray();
                    step = new List<string>();
                }
            }
        }

        /// <summary>
        /// The host docks the browser pane and pumps its events from its idle loop; here a window
        /// and a timer do that until the window is closed.
        /// </summary>
        static void RunFileBrowser()
        {
            var browser = Cld_Integration.StartFileBrowserUi(new FileBrowserCallback());
            browser.PaneIsActive = true;
            var pump = new Timer { Interval = 500 };
            pump.Tick += (s, e) => browser.HandleEvents();
            pump.Start();
            browser.FormClosed += (s, e) => Application.ExitThread();
            Application.Run();
            pump.Dispose();
        }
    }
}
