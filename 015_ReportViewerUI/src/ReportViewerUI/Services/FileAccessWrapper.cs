/*
 * Thin wrappers over System.IO for searching, reading, writing, copying and deleting files, so
 * services can be given another implementation behind IFileAccessWrapper.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ReportViewerUI.Services
{
    public class FileAccessWrapper : IFileAccessWrapper
    {
        public List<FileInfo> GetFilesInDirectoryPath(string directory, string pattern)
        {
            var di = new DirectoryInfo(directory);
            // Searches all subdirectories too, and throws if the directory does not exist.
            return di.GetFiles(pattern, SearchOption.AllDirectories).ToList();
        }

        public TextWriter GetStreamWriter(string path)
        {
            // Overwrites any existing file and writes UTF-8 without a byte order mark.
            return new StreamWriter(path, false, new UTF8Encoding(false));
        }

        public string[] ReadAllLines(string path)
        {
            return System.IO.File.ReadAllLines(path);
        }

        public void CreateDirectory(string path)
        {
            var di = new DirectoryInfo(path);
            di.Create();
        }

        public void CopyFile(string sourcePath, string destinationPath, bool overwrite)
        {
            // A missing source file is silently skipped rather than raising an error.
            if(System.IO.File.Exists(sourcePath))
            {
                System.IO.File.Copy(sourcePath, destinationPath, overwrite);
            }
        }

        public void DeleteIfExists(string path, bool recursive)
        {
            // Works only on directories; when recursive is false, a directory that is not empty
            // makes Delete throw.
            if (Directory.Exists(path) == true)
            {
                Directory.Delete(path, recursive);
            }
        }
    }
}
