using System;
using System.IO;

namespace ClrLib
{
    /// <summary>
    /// A new empty folder below the user's temp folder. Dispose deletes it with its contents.
    /// </summary>
    public class TempDir : IDisposable
    {
        public TempDir()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public void Dispose()
        {
            if (Directory.Exists(Path))
            {
                new FileSystem().DeleteDirectoryIgnoringReadOnlyFiles(Path);
            }
        }
    }
}
