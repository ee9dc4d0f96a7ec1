using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ClrLib
{
    /// <summary>
    /// The file system behind IFileSystem, so callers can be tested with another one.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// A byte order mark decides the encoding; without one the system code page is used.
        /// </summary>
        public List<string> ReadAllLines(string path)
        {
            return File.ReadAllLines(path, Encoding.Default).ToList();
        }

        public void WriteAllLines(string path, List<string> lines, Encoding encoding)
        {
            File.WriteAllLines(path, lines, encoding);
        }

        public string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public void WriteAllText(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Copies a file to a file path, or into a folder when destination is an existing folder.
        /// An existing target file is replaced.
        /// </summary>
        public void Copy(string source, string destination)
        {
            if (Directory.Exists(destination))
            {
                destination = Path.Combine(destination, Path.GetFileName(source));
            }
            File.Copy(source, destination, true);
        }

        public void Rename(string source, string destination)
        {
            File.Move(source, destination);
        }

        public void CreateDir(string path)
        {
            Directory.CreateDirectory(path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public string[] GetDirs(string path)
        {
            return Directory.GetDirectories(path);
        }

        /// <summary>
        /// Bytes of all files below the folder, subfolders included.
        /// </summary>
        public long GetDirectorySize(string path)
        {
            return new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
        }

        /// <summary>
        /// Deletes the folder with everything in it, read-only files included.
        /// </summary>
        public void DeleteDirectoryIgnoringReadOnlyFiles(string path)
        {
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(path, true);
        }

        public TempDir GetTempDir()
        {
            return new TempDir();
        }

        /// <summary>
        /// True for a UNC path and for a path on a mapped network drive.
        /// </summary>
        public bool IsNetworkPath(string path)
        {
            if (path.StartsWith(@"\\") || path.StartsWith("//"))
            {
                return true;
            }
            string root = Path.GetPathRoot(path);
            return !string.IsNullOrEmpty(root) && new DriveInfo(root).DriveType == DriveType.Network;
        }

        /// <summary>
        /// The first of the directories that holds a subfolder of that name, as its full path.
        /// When none does, the path below the first directory.
        /// </summary>
        public string sDirectoryGet(List<string> directories, string sDirectoryName)
        {
            string found = directories.Select(d => Path.Combine(d, sDirectoryName)).FirstOrDefault(Directory.Exists);
            return found ?? Path.Combine(directories[0], sDirectoryName);
        }
    }
}
