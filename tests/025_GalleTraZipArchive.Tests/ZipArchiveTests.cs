/*
 * Creates a zip with TerZipArchive, reopens it, lists its entries and extracts one. The test opens
 * with mode 0 to write and 1 to read, and Close must come between the two. GetEntries answers with
 * a JSON message naming the component and message type.
 */
using System;
using System.IO;
using GalleTraZipArchive;
using Xunit;

public class ZipArchiveTests
{
    [Fact]
    public void AnArchiveIsCreatedListedAndExtracted()
    {
        var folder = Path.Combine(Path.GetTempPath(), "zip-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            var file = Path.Combine(folder, "note.txt");
            File.WriteAllText(file, "field note");
            var archivePath = Path.Combine(folder, "project.zip");
            var archive = new TerZipArchive();
            archive.Open(archivePath, 0);
            // The entry name is the path given here, not the file's own name.
            archive.AddFile(file, "notes/note.txt");
            archive.Close();

            archive.Open(archivePath, 1);
            Assert.Equal("{\"entries\":[\"notes/note.txt\"],\"component\":\"ZipArchive\",\"messageType\":\"ZipArchiveEntriesData\"}", archive.GetEntries());
            var copy = Path.Combine(folder, "copy.txt");
            archive.ExtractEntryToFile("notes/note.txt", copy, false);
            Assert.Equal("field note", File.ReadAllText(copy));
            // Without overwrite an existing file stays and the call fails, as the host expects.
            Assert.Throws<IOException>(() => archive.ExtractEntryToFile("notes/note.txt", copy, false));
            archive.Close();
        }
        finally
        {
            // Deleting the folder recursively also removes the archive and the extracted copy.
            Directory.Delete(folder, true);
        }
    }
}
