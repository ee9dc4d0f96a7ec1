/*
 * Finds a file in system, user or project locations chosen by flags. It also lists files matching
 * a pattern, and reads and writes text files.
 */
using System.Collections.Generic;
using System.IO;

namespace ReportViewerUI.Services {
    public interface IDirectoriesWrapper {
        string findFileLocation(string fileName, bool findInSys, bool findInUser, bool findInProject);

        string projectDirectory { get; set; }

        List<string> UserDirectories { get; set; }

        string WorkingDirectory { get; }

        List<FileInfo> findFilesWithPatternInFolder(string directory, string pattern);

        string[] ReadAllLines(string path);

        TextWriter GetStreamWriter(string outputPath);
    }
}
