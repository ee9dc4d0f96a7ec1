// Host stand-in command for 013's BCF server sync: creates RestProtocolModule as the host's bridge
// does, signs in to a server the broker lists (the sign-in page opens in the browser), then works
// through one session against it (projects, extensions, topics, comments, viewpoints, documents,
// document references) and backs topics up offline, printing each step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.module;

namespace Host
{
    public class BcfServerCommand : ICommand
    {
        public string Name => "bcf-server";

        public string Usage => "<certificate.pem> <key.pem> <backupFolder> <serverId> <snapshot.png> <document>"
            + "   (the broker is the BcfUrl of MarketConfiguration.ini, found through the registry)";

        public int Run(string[] args)
        {
            if (args.Length != 6)
            {
                Console.Error.WriteLine("usage: bcf-server " + Usage);
                return 2;
            }
            var module = new RestProtocolModule();
            module.Init("26.0", File.ReadAllText(args[0]), File.ReadAllText(args[1]), args[2]);
            var servers = Step("servers", module.GetAvailableServers(), s => string.Join(", ", s.Select(server => $"{server.Id} {server.ServerURL} {server.BcfVersion}")));
            if (servers == null)
                return 1;

            module.LoginAsync(args[3]);
            for (int i = 0; i < 120 && !module.TryGetToken(); i++)
            {
                Thread.Sleep(500);
            }
            Console.WriteLine("signed in: " + module.retrieveLoginResultIfDone().Result);

            var project = Step("projects", module.getProjectDTOs(), p => string.Join(", ", p.Select(x => x.Name)))?.FirstOrDefault();
            if (project == null)
                return 1;
            string version = project.BcfVersion;
            Step("extensions", module.getProjectExtensions(project), e => "types " + string.Join(", ", e.TopicTypes) + "; users " + string.Join(", ", e.Users));
            Step("topics", module.getTopicDTOs(project), t => t.Count + " topics");

            var topic = Step("add topic", module.addTopic(new TopicDTO(version)
            {
                ParentProject = project,
                Title = "Crack in the abutment",
                Type = "Issue",
                Status = "Open",
                Labels = new List<string> { "Structure" },
                ReferenceLinks = new List<string>(),
            }), t => $"{t.ServerAssignedId} {t.Title} ({t.Status})");
            if (topic == null)
                return 1;
            topic.Status = "In progress";
            Step("save topic", module.saveTopic(topic), t => $"{t.Title} ({t.Status}) modified by {t.ModifiedAuthor}");

            var viewPoint = Step("add viewpoint", module.saveViewPointDTO(new ViewPointDTO(version)
            {
                ParentTopic = topic,
                PerspectiveCamera = new PerspectiveCameraDTO(version)
                {
                    CameraViewPoint = new PointDTO { X = 10, Y = -20, Z = 15 },
                    CameraDirection = new VectorDTO { X = -0.4, Y = 0.8, Z = -0.45 },
                    CameraUpVector = new VectorDTO { X = 0, Y = 0, Z = 1 },
                    FieldOfView = 60,
                    AspectRatio = 1.5,
                },
                Snapshot = new SnapshotDTO(version) { Snapshot = File.ReadAllBytes(args[4]) },
                Components = new List<ComponentDTO> { new ComponentDTO { IfcGuid = "2O2Fr$t4X7Zf8NOew3FLOH", OriginatingSystem = "Weldavik" } },
            }), v => v.Id);
            var viewPoints = Step("viewpoints", module.getViewPointDTOs(topic), v => string.Join(", ", v.Select(x => $"{x.Id} snapshot {x.Snapshot?.Snapshot?.Length ?? 0} bytes")));
            if (viewPoint != null)
                Step("selection", module.getSelectedComponentDTOs(viewPoint), c => string.Join(", ", c.Select(x => x.IfcGuid)));

            var comment = Step("add comment", module.addComment(new CommentDTO(version) { ParentTopic = topic, Comment = "Found in the model.", ViewPointId = viewPoint?.Id }), c => c.Comment);
            if (comment != null)
            {
                comment.Comment = "Found in the model; see the snapshot.";
                Step("save comment", module.saveComment(comment), c => c.Comment);
            }
            Step("comments", module.getCommentDTOs(topic), c => string.Join(", ", c.Select(x => $"{x.CreationAuthor}: {x.Comment}")));

            var document = Step("upload document", module.AddDocument(new DocumentDTO(version) { ParentProject = project, FileName = Path.GetFullPath(args[5]) }), d => d.FileName);
            Step("documents", module.GetDocumentDTOs(project), d => string.Join(", ", d.Select(x => x.FileName)));
            if (document != null)
            {
                Step("download document", module.GetDocumentStreamDTO(document), d => $"{d.Size} bytes to {d.Path}");
                Step("add document reference", module.AddDocumentReference(new DocumentReferenceDTO(version)
                {
                    ParentTopic = topic,
                    Reference = document.Id,
                    Description = "Inspection report",
                }), r => r.Reference);
            }
            Step("document references", module.GetDocumentReferenceDTOs(topic), r => string.Join(", ", r.Select(x => $"{x.Description}: {x.Reference}")));

            // Offline: the topic, its comment and viewpoint are kept in the backup folder and read back.
            module.BackupTopic(topic);
            if (comment != null)
                module.BackupComment(comment);
            foreach (var backup in viewPoints ?? new List<ViewPointDTO>())
                module.BackupViewPoint(backup);
            Console.WriteLine($"backup: {module.RestoreTopics(project).Count} topics, {module.RestoreComments(topic).Count} comments, "
                + $"{module.RestoreViewPoints(topic).Count(v => v.Snapshot?.Snapshot != null)} viewpoints with snapshot");
            module.RemoveTopicBackup(topic);
            Console.WriteLine($"backup removed: {module.RestoreTopics(project).Count} topics");

            if (comment != null)
                Step("delete comment", module.deleteComment(comment), r => r.ToString());
            Step("delete topic", module.deleteTopic(topic), r => r.ToString());
            Step("topics", module.getTopicDTOs(project), t => t.Count + " topics");
            return 0;
        }

        /// <summary>
        /// Prints the step's result (or its error) and gives the result back.
        /// </summary>
        private static T Step<T>(string name, ResultDTO<T> result, Func<T, string> describe)
        {
            if (result == null || result.Error != null)
            {
                Console.WriteLine($"{name}: error {result?.Error?.Message} {result?.Error?.Exception?.Message}");
                return default(T);
            }
            Console.WriteLine($"{name}: {describe(result.Result)}");
            return result.Result;
        }
    }
}
