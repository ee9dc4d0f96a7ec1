/*
 * Runs the REST protocol module against the stub server of BcfServerFixture, which xUnit creates
 * once and shares with every test of the class, so all tests use the same signed-in module and
 * project. Results are read through .Result, and through .Error where a failure is expected. Tests
 * add their own topics through AddTopic so none rests on another's data. The token test waits past
 * the server's token lifetime to see a refresh, and the offline test makes its own module that
 * only uses a local backup folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.module;
using Xunit;

public class RestProtocolModuleTests : IClassFixture<BcfServerFixture>
{
    private readonly BcfServerFixture _server;
    private readonly RestProtocolModule _module;

    public RestProtocolModuleTests(BcfServerFixture server)
    {
        _server = server;
        _module = server.Module;
    }

    private TopicDTO AddTopic(string title)
    {
        // The topic belongs to the fixture's project; the topic the server returns, not the one
        // sent, is what the caller goes on with.
        var topic = new TopicDTO("3.0") { ParentProject = _server.Project, Title = title, Status = "Open", Labels = new List<string>(), ReferenceLinks = new List<string>() };
        return _module.addTopic(topic).Result;
    }

    [Fact]
    public void BrokerListsTheServersAndTheSignInGivesATokenForTheProjects()
    {
        // The broker lists two servers, id and BCF version joined by a space, in this order.
        Assert.Equal(new[] { "bcf21 2.1", "bcf30 3.0" }, _server.Servers.Result.Select(s => s.Id + " " + s.BcfVersion));
        Assert.True(_server.SignedIn);
        Assert.Equal(("Bridge", "3.0"), (_server.Project.Name, _server.Project.BcfVersion));
        // Topic statuses come from the project extensions the server serves.
        Assert.Equal(new[] { "Open", "In progress", "Closed" }, _module.getProjectExtensions(_server.Project).Result.TopicStatuses);
    }

    [Fact]
    public void TopicsAndCommentsAreAddedSavedAndDeleted()
    {
        var topic = AddTopic("Crack");
        topic.Status = "Closed";
        Assert.Equal("Closed", _module.saveTopic(topic).Result.Status);
        var comment = _module.addComment(new CommentDTO("3.0") { ParentTopic = topic, Comment = "Seen on site" }).Result;
        comment.Comment = "Seen twice";
        // The client never sets ModificationAuthor, so the value checked was filled in by the
        // server on save.
        Assert.Equal("ada@example.org", _module.saveComment(comment).Result.ModificationAuthor);
        Assert.Equal("Seen twice", _module.getCommentDTOs(topic).Result.Single().Comment);

        Assert.True(_module.deleteComment(comment).Result);
        Assert.True(_module.deleteTopic(topic).Result);

        // After deletion the list may come back null, so null counts as empty.
        Assert.Empty(_module.getCommentDTOs(topic).Result ?? new List<CommentDTO>());
        Assert.DoesNotContain(topic.Id, _module.getTopicDTOs(_server.Project).Result.Select(t => t.Id));
    }

    [Fact]
    public void UnknownTopicIsReportedAsNotFound()
    {
        // A topic id the server does not know; the call reports an error instead of throwing.
        var result = _module.getCommentDTOs(new TopicDTO("3.0") { ParentProject = _server.Project, Id = "no-such-topic" });

        // The message joins the not-found text with the name of the call.
        Assert.Equal("Server could not find entity: Get comments", result.Error.Message);
    }

    [Fact]
    public void ViewPointKeepsItsSnapshotAndSelection()
    {
        var topic = AddTopic("Drain blocked");
        // Camera, snapshot and selected component are all sent in one save.
        var saved = _module.saveViewPointDTO(new ViewPointDTO("3.0")
        {
            ParentTopic = topic,
            PerspectiveCamera = new PerspectiveCameraDTO("3.0") { CameraViewPoint = new PointDTO { X = 1 }, CameraDirection = new VectorDTO { Y = 1 }, CameraUpVector = new VectorDTO { Z = 1 }, FieldOfView = 60 },
            Snapshot = new SnapshotDTO("3.0") { Snapshot = Bcf.Png() },
            Components = new List<ComponentDTO> { new ComponentDTO { IfcGuid = "2O2Fr$t4X7Zf8NOew3FLOH" } },
        }).Result;

        var viewPoint = _module.getViewPointDTOs(topic).Result.Single();

        // The viewpoint read back has the saved id and its camera values.
        Assert.Equal((saved.Id, 1.0, 60.0), (viewPoint.Id, viewPoint.PerspectiveCamera.CameraViewPoint.X, viewPoint.PerspectiveCamera.FieldOfView));
        // The snapshot bytes come back unchanged.
        Assert.Equal(Bcf.Png(), viewPoint.Snapshot.Snapshot);
        // Selected components are fetched by a separate call on the viewpoint.
        Assert.Equal("2O2Fr$t4X7Zf8NOew3FLOH", _module.getSelectedComponentDTOs(viewPoint).Result.Single().IfcGuid);
    }

    [Fact]
    public void DocumentIsUploadedDownloadedAndReferencedByATopic()
    {
        string file = Path.Combine(_server.Dir("documents"), "report.txt");
        File.WriteAllText(file, "Inspection report");
        var topic = AddTopic("Bearing worn");

        // FileName holds the full local path for the upload; the listing afterwards shows only the
        // name.
        var document = _module.AddDocument(new DocumentDTO("3.0") { ParentProject = _server.Project, FileName = file }).Result;
        // The reference points at the uploaded document by its id, so it is not external.
        _module.AddDocumentReference(new DocumentReferenceDTO("3.0") { ParentTopic = topic, Reference = document.Id, Description = "Report" });

        Assert.Contains(("report.txt", document.Id), _module.GetDocumentDTOs(_server.Project).Result.Select(d => (d.FileName, d.Id)));
        // The download is written to a local file whose path is returned.
        Assert.Equal("Inspection report", File.ReadAllText(_module.GetDocumentStreamDTO(document).Result.Path));
        var reference = _module.GetDocumentReferenceDTOs(topic).Result.Single();
        Assert.Equal((document.Id, false, "Report"), (reference.Reference, reference.IsExternal, reference.Description));
    }

    [Fact]
    public void ExpiredTokenIsRefreshedAndTheCallRepeated()
    {
        // The first call leaves a current token, which the next line keeps for comparison.
        _module.getProjectDTOs();
        var before = AuthenticationTokenSingleton.Instance.AuthenticationToken;
        // Longer than the 3-second token lifetime the fixture gives the server.
        Thread.Sleep(3500);

        var projects = _module.getProjectDTOs();

        Assert.Null(projects.Error);
        // No error and a new access token: the module refreshed and repeated the call.
        Assert.NotEqual(before.AccessToken, AuthenticationTokenSingleton.Instance.AuthenticationToken.AccessToken);
    }

    /// <summary>
    /// Needs no server; it runs here because the module reads the broker address from the
    /// registry that the fixture sets up.
    /// </summary>
    [Fact]
    public void OfflineTopicCommentAndViewPointAreKeptUntilRemoved()
    {
        using (var dir = new ClrLib.TempDir())
        {
            var module = new RestProtocolModule();
            // Empty certificate and key texts, with a fresh temp folder as the backup folder.
            module.Init("26.0", "", "", dir.Path);
            var project = new ProjectDTO("3.0", "p1", "Bridge", null, null);
            var topic = new TopicDTO("3.0") { Id = "t1", ParentProject = project, Title = "Crack", Labels = new List<string>(), ReferenceLinks = new List<string>() };

            // Each backup is tied to its topic, and restores look them up by project or topic.
            module.BackupTopic(topic);
            module.BackupComment(new CommentDTO("3.0") { Id = "c1", ParentTopic = topic, Comment = "Seen on site" });
            module.BackupViewPoint(new ViewPointDTO("3.0") { Id = "v1", ParentTopic = topic, Snapshot = new SnapshotDTO("3.0") { Snapshot = Bcf.Png() } });

            Assert.Equal("Crack", module.RestoreTopics(project).Single().Title);
            Assert.Equal("Seen on site", module.RestoreComments(topic).Single().Comment);
            Assert.Equal(Bcf.Png(), module.RestoreViewPoints(topic).Single().Snapshot.Snapshot);
            // Removing the topic backup leaves no topics to restore for the project.
            module.RemoveTopicBackup(topic);
            Assert.Empty(module.RestoreTopics(project));
        }
    }
}
