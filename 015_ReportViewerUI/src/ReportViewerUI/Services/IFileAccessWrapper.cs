/*
 * Puts file copying, directory creation, deletion, pattern listing, line reading and text writing
 * behind one interface.
 */
using System.Collections.Generic;
using System.IO;

namespace ReportViewerUI.Services {
    public interface IFileAccessWrapper {
        void CopyFile(string sourcePath, string destinationPath, bool overwrite);

        void CreateDirectory(string path);

        void DeleteIfExists(string path, bool recursive);

        List<FileInfo> GetFilesInDirectoryPath(string directory, string pattern);

        TextWriter GetStreamWriter(string path);

        string[] ReadAllLines(string path);
    }
}
