/*
 * File and folder operations as an interface, so callers can be handed another implementation;
 * FileSystem implements it over System.IO.
 */
using System.Collections.Generic;
using System.Text;

namespace ClrLib
{
    public interface IFileSystem
    {
        bool Exists(string path);
        void Delete(string path);
        List<string> ReadAllLines(string path);
        void WriteAllLines(string path, List<string> lines, Encoding encoding);
        string ReadAllText(string path);
        void WriteAllText(string path, string text);
        /// <summary>
        /// In FileSystem, when the destination is an existing folder the file goes into it under
        /// its own name, and an existing target is overwritten.
        /// </summary>
        void Copy(string source, string destination);
        void Rename(string source, string destination);
        void CreateDir(string path);
        bool DirectoryExists(string path);
        string[] GetDirs(string path);
        long GetDirectorySize(string path);
        void DeleteDirectoryIgnoringReadOnlyFiles(string path);
        TempDir GetTempDir();
        bool IsNetworkPath(string path);
        string sDirectoryGet(List<string> directories, string sDirectoryName);
    }
}
