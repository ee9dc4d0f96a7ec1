/*
 * Tests the XML handler that opens, creates, saves and updates BCF zip files, mostly on files
 * Bcf.Write builds in a temp folder. The handler holds the open project's file locked until
 * CloseProject, so each test closes before it reopens a file to check what was written, and
 * Dispose closes again before deleting the folder. Open asserts that a call has no error and
 * returns its project. Theories run the same checks on 2.1 and 3.0 files, and AddProject writes
 * the version picked in its save dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ClrLib;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.Handler;
using Xunit;

public class XmlHandlerTests : IDisposable
{
    private readonly TempDir _dir = new TempDir();
    private readonly XmlHandler _handler = new XmlHandler();
    private readonly WorkflowHandlerNetInterface _progress = new WorkflowHandlerNetInterface();

    public void Dispose()
    {
        // Closed first, since an open project keeps its file locked and the folder could not be
        // deleted.
        _handler.CloseProject();
        _dir.Dispose();
    }

    private ProjectDTO Open(string path)
    {
        var result = _handler.OpenProject(path, _progress);
        Assert.Null(result.Error);
        return result.Result;
    }

    private static void AssertLocked(string path, bool locked)
    {
        // Opening with FileShare.None throws an IOException while another handle holds the file;
        // Record.Exception gives null when the open works.
        var open = Record.Exception(() => File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose());
        Assert.Equal(locked, open is IOException);
    }

    [Theory]
    [InlineData("2.1")]
    [InlineData("3.0")]
    public void OpensTopicsCommentsViewpointsDocumentsAndExtensionsAndCloseReleasesTheFile(string version)
    {
        string file = Bcf.Write(Path.Combine(_dir.Path, "bridge.bcf"), version);

        var project = Open(file);

        Assert.Equal(("Bridge", version, false), (project.Name, project.BcfVersion, project.IsReadOnly));
        // The user id types come from the extensions file Bcf.Write copies from the example
        // folder, xsd for 2.1 and xml for 3.0.
        Assert.Equal(new[] { "ada@example.org", "bo@example.org" }, project.Extensions.UserIdTypes);
        var topic = Assert.Single(project.Topics);
        Assert.Equal(("Crack", "Issue", "ada"), (topic.Title, topic.Type, topic.CreationAuthor));
        var comment = Assert.Single(topic.Comments);
        // The comment keeps the id of the viewpoint it refers to.
        Assert.Equal(("Seen on site", "v1"), (comment.Comment, comment.ViewPointId));
        var viewPoint = Assert.Single(topic.ViewPoints);
        Assert.Equal(Bcf.Png(), viewPoint.Snapshot);
        var camera = viewPoint.PerspectiveCamera;
        // Camera position (1, 2, 3), up vector Z of 1 and field of view 60, as Bcf.Write wrote
        // them.
        Assert.Equal(new[] { 1.0, 2, 3, 1, 60 }, new[] { camera.CameraViewPoint.X, camera.CameraViewPoint.Y, camera.CameraViewPoint.Z, camera.CameraUpVector.Z, camera.FieldOfView });
        Assert.Equal("2O2Fr$t4X7Zf8NOew3FLOH", Assert.Single(viewPoint.SelectedComponents).IfcGuid);
        string document = project.Documents.Single(d => Path.GetFileName(d.FQFileName) == "report.txt").FQFileName;

        // The file stays locked while the project is open.
        AssertLocked(file, true);
        _handler.CloseProject();
        AssertLocked(file, false);
        // 2.1 documents are listed where the file was unpacked, which closing removes.
        Assert.Equal(version == "2.1", Path.IsPathRooted(document));
        // The 2.1 copy is gone after closing; the 3.0 name is relative, so File.Exists looks for
        // it in the working folder.
        Assert.False(File.Exists(document));
    }

    [Fact]
    public void NotABcfFileGivesAnError()
    {
        string file = Path.Combine(_dir.Path, "broken.bcf");
        // Plain text, not a zip archive.
        File.WriteAllText(file, "not a zip");

        var result = _handler.OpenProject(file, _progress);

        // A failed open gives a null project and exactly one error.
        Assert.Null(result.Result);
        Assert.StartsWith("Could not open", result.Error.Single().Message);
    }

    [Fact]
    public void NewFileKeepsTheSnapshotAndReopens()
    {
        string file = Path.Combine(_dir.Path, "new.bcf");
        // A DTO marked 2.1 with one topic whose one viewpoint has a snapshot and no selected
        // components.
        var project = new ProjectDTO("2.1") { Id = "p1", Topics = new List<TopicDTO> { Crack(new ViewPointDTO { Id = "v1", Snapshot = Bcf.Png(), SelectedComponents = new List<ComponentDTO>() }) } };

        var created = _handler.CreateProject(project, Bcf.Example, file, _progress);

        Assert.Null(created.Error);
        // The name comes from the file name, "new", and the file is written as 3.0 though the DTO
        // said 2.1.
        Assert.Equal(("new", "3.0"), (created.Result.Name, created.Result.BcfVersion));
        Assert.Equal(Bcf.Png(), created.Result.Topics.Single().ViewPoints.Single().Snapshot);
        _handler.CloseProject();
        // Reopening after close shows the topic reached the disk.
        Assert.Equal("Crack", Open(file).Topics.Single().Title);
    }

    [Theory]
    [InlineData("BCF 2.1", "2.1")]
    [InlineData("BCF 3.0", "3.0")]
    public void SaveAsWritesTheTypeChosenInTheDialog(string fileType, string version)
    {
        // Starts from a 2.1 file so saving as 3.0 means a conversion.
        var project = Open(Bcf.Write(Path.Combine(_dir.Path, "bridge.bcf"), "2.1"));
        string file = Path.Combine(_dir.Path, "saved.bcf");

        // AddProject asks for its target through a save dialog; SaveDialog picks fileType and
        // types the path.
        var saved = Bcf.SaveDialog(file, fileType, () => _handler.AddProject(project, Bcf.Example, _dir.Path, _progress));

        Assert.Null(saved.Error);
        Assert.Equal(("saved", version), (saved.Result.Name, saved.Result.BcfVersion));
        using (var zip = ZipFile.OpenRead(file))
        {
            // Double quotes, where Bcf.Write used single ones, so a match means the version entry
            // was written anew.
            Assert.Contains($"VersionId=\"{version}\"", new StreamReader(zip.GetEntry("bcf.version").Open()).ReadToEnd());
        }
        _handler.CloseProject();
        var reopened = Open(file);
        Assert.Equal(Bcf.Png(), reopened.Topics.Single().ViewPoints.Single().Snapshot);
        Assert.Contains("report.txt", reopened.Documents.Select(d => Path.GetFileName(d.FQFileName)));
    }

    [Fact]
    public void UpdateWritesChangedAndAddedTopicsInPlace()
    {
        string file = Bcf.Write(Path.Combine(_dir.Path, "bridge.bcf"), "3.0");
        var project = Open(file);
        // One existing topic changed and one new topic with a fixed id added.
        project.Topics[0].Title = "Crack, widening";
        project.Topics.Add(new TopicDTO { Id = "9f8e7d6c-0000-4000-8000-000000000002", Title = "Drain blocked", CreationAuthor = "bo", Labels = new List<string>(), ReferenceLinks = new List<string>() });

        // Writes into the file that is open, with no dialog.
        var updated = _handler.UpdateProject(project, _progress);

        Assert.Null(updated.Error);
        _handler.CloseProject();
        var reopened = Open(file);
        // Sorted by title so the order of topics in the file does not matter.
        Assert.Equal(new[] { "Crack, widening", "Drain blocked" }, reopened.Topics.Select(t => t.Title).OrderBy(t => t));
        // The 3.0 document is listed by its file name only.
        Assert.Equal("report.txt", reopened.Documents.Single().FQFileName);
    }

    [Fact]
    public void ExtensionsComeFromTheSchemaOrTheXmlFile()
    {
        // A folder reads the schema in it, a file path reads that xml file; both give the same
        // user id types.
        var fromFolder = _handler.GetExtensions(Bcf.Example);
        var fromXml = _handler.GetExtensions(Path.Combine(Bcf.Example, "bcf_extensions.xml"));

        Assert.Equal(new[] { "Issue", "Clash", "Request" }, fromFolder.Result.TopicTypes);
        Assert.Equal(new[] { "Design", "Construction" }, fromFolder.Result.Stages);
        Assert.Equal(fromFolder.Result.UserIdTypes, fromXml.Result.UserIdTypes);
        Assert.Equal(new[] { "IFC2X3" }, fromXml.Result.SnippetTypes);
    }

    /// <summary>A new topic with the given viewpoints.</summary>
    private static TopicDTO Crack(params ViewPointDTO[] viewPoints) => new TopicDTO
    {
        Id = "2d3c4b5a-0000-4000-8000-000000000001",
        Title = "Crack",
        CreationDate = new DateTime(2024, 5, 2),
        CreationAuthor = "ada",
        Labels = new List<string>(),
        ReferenceLinks = new List<string>(),
        ViewPoints = viewPoints.ToList(),
    };

    /// <summary>
    /// Different sizes give different PNG bytes, so each viewpoint's snapshot can be told apart.
    /// </summary>
    private static byte[] Png(int width, int height)
    {
        using (var bitmap = new System.Drawing.Bitmap(width, height))
        using (var stream = new MemoryStream())
        {
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }
    }

    [Fact]
    public void UpdateKeepsEachSnapshotWithItsViewPointWhenAnEarlierOneIsDeleted()
    {
        string file = Path.Combine(_dir.Path, "two.bcf");
        // Two viewpoints in order: v1 with an 8×6 snapshot, v2 with a 4×4 one.
        var project = new ProjectDTO("3.0") { Id = "p1", Topics = new List<TopicDTO> { Crack(
            new ViewPointDTO { Id = "v1", Snapshot = Png(8, 6), SelectedComponents = new List<ComponentDTO>() },
            new ViewPointDTO { Id = "v2", Snapshot = Png(4, 4), SelectedComponents = new List<ComponentDTO>() }) } };
        Assert.Null(_handler.CreateProject(project, Bcf.Example, file, _progress).Error);
        _handler.CloseProject();
        var opened = Open(file);
        // Deleting the first viewpoint; after the update v2 must still carry its own 4×4 snapshot.
        opened.Topics[0].ViewPoints.Single(v => v.Id == "v1").IsDeleted = true;

        var updated = _handler.UpdateProject(opened, _progress);

        Assert.Null(updated.Error);
        _handler.CloseProject();
        var viewPoint = Open(file).Topics.Single().ViewPoints.Single();
        Assert.Equal("v2", viewPoint.Id);
        Assert.Equal(Png(4, 4), viewPoint.Snapshot);
    }

    [Fact]
    public void UpdateRemovesADeletedTopicWithASnapshot()
    {
        string file = Bcf.Write(Path.Combine(_dir.Path, "bridge.bcf"), "3.0");
        var project = Open(file);
        // The only topic, which has a snapshot in the file, is marked deleted.
        project.Topics[0].IsDeleted = true;

        var updated = _handler.UpdateProject(project, _progress);

        Assert.Null(updated.Error);
        _handler.CloseProject();
        // The list may be null once no topic is left, so null counts as empty.
        Assert.Empty(Open(file).Topics ?? new List<TopicDTO>());
    }

    [Fact]
    public void NewFileIsWrittenWhenTheExtensionsFileIsMissing()
    {
        string file = Path.Combine(_dir.Path, "new.bcf");
        var project = new ProjectDTO("3.0") { Id = "p1", Topics = new List<TopicDTO>() };

        // The extensions path names a file that does not exist; only the written file is checked,
        // not the result.
        _handler.CreateProject(project, Path.Combine(_dir.Path, "no-such-extensions.xml"), file, _progress);

        Assert.True(File.Exists(file));
    }

    [Fact]
    public void OpensA21FileWhoseProjectNamesNoExtensionSchema()
    {
        string file = Bcf.Write(Path.Combine(_dir.Path, "bridge.bcf"), "2.1");
        // Rewrites project.bcfp without the ExtensionSchema element, leaving extensions.xsd in the
        // zip.
        using (var zip = ZipFile.Open(file, ZipArchiveMode.Update))
        {
            zip.GetEntry("project.bcfp").Delete();
            using (var writer = new StreamWriter(zip.CreateEntry("project.bcfp").Open()))
                writer.Write("<ProjectExtension><Project ProjectId='p1'><Name>Bridge</Name></Project></ProjectExtension>");
        }

        var project = Open(file);

        // The open still succeeds and lists the document.
        Assert.Contains("report.txt", project.Documents.Select(d => Path.GetFileName(d.FQFileName)));
    }
}
