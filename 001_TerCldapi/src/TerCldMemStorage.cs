using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TerCldapi.ApiModels;

namespace TerCldapi
{
    /// <summary>
    /// The files of one tag held in memory: the remote project as last fetched, or the local cache
    /// of what this machine has synced (saved as JSON in the tag's .GC folder). Files are found by
    /// id, or by name and relative path without regard to case. Each member locks this instance,
    /// so callers may lock it too around several calls.
    /// </summary>
    public class TerCldMemStorage
    {
        private Project _project = new Project();

        /// <summary>
        /// True when the files changed since the last load or save.
        /// </summary>
        public bool UnsavedChanges { get; private set; }

        /// <summary>
        /// The cache file of a tag, inside the .GC folder of its root.
        /// </summary>
        public string GetFileName(string tagId)
        {
            return $"TerCldCache_{tagId}.json";
        }

        public void Reset()
        {
            lock (this)
            {
                _project = new Project();
                UnsavedChanges = false;
            }
        }

        /// <summary>
        /// Replaces all files with those of the project.
        /// </summary>
        public void SetProject(Project project)
        {
            lock (this)
            {
                _project = new Project(project);
                UnsavedChanges = true;
            }
        }

        /// <summary>
        /// The held project itself, not a copy.
        /// </summary>
        public Project GetCache()
        {
            return _project;
        }

        public Project Clone()
        {
            lock (this)
            {
                return new Project(_project);
            }
        }

        public FileWithMetaData IdLookup(string id)
        {
            lock (this)
            {
                return _project.files.FirstOrDefault(file => file.metadata.id == id);
            }
        }

        /// <summary>
        /// The file with the name in the folder (relative to the project root, '\' or '/').
        /// </summary>
        public FileWithMetaData NamePathLookup(string name, string relativePath)
        {
            lock (this)
            {
                return _project.files.FirstOrDefault(file =>
                    string.Equals(file.metadata.name, name, StringComparison.CurrentCultureIgnoreCase) &&
                    string.Equals(file.metadata.path?.Replace("/", "\\"), relativePath?.Replace("/", "\\"), StringComparison.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Adds the file, or replaces the one with its id by a copy of it.
        /// </summary>
        public void UpdateCache(FileWithMetaData file)
        {
            lock (this)
            {
                int index = _project.files.FindIndex(f => f.metadata.id == file.metadata.id);
                if (index >= 0)
                {
                    _project.files[index] = new FileWithMetaData(file);
                }
                else
                {
                    _project.files.Add(new FileWithMetaData(file));
                }
                UnsavedChanges = true;
            }
        }

        public void RemoveFromCache(string id)
        {
            lock (this)
            {
                if (_project.files.RemoveAll(file => file.metadata.id == id) > 0)
                {
                    UnsavedChanges = true;
                }
            }
        }

        public void RenameFile(FileWithMetaData file, string newName, string newRelativePath)
        {
            lock (this)
            {
                var held = IdLookup(file.metadata.id);
                if (held != null)
                {
                    held.metadata.name = newName;
                    held.metadata.path = newRelativePath;
                    UnsavedChanges = true;
                }
            }
        }

        /// <summary>
        /// The two files trade names and folders.
        /// </summary>
        public void SwapFileNames(FileWithMetaData file1, FileWithMetaData file2)
        {
            lock (this)
            {
                var held1 = IdLookup(file1.metadata.id);
                var held2 = IdLookup(file2.metadata.id);
                if (held1 != null && held2 != null)
                {
                    (held1.metadata.name, held2.metadata.name) = (held2.metadata.name, held1.metadata.name);
                    (held1.metadata.path, held2.metadata.path) = (held2.metadata.path, held1.metadata.path);
                    UnsavedChanges = true;
                }
            }
        }

        public void SetLockedByUser(string id, string lockedBy, string lockedByDisplayName, string lockedByPrincipalName, DateTime lockTimestamp)
        {
            lock (this)
            {
                var held = IdLookup(id);
                if (held != null)
                {
                    held.lockedBy = lockedBy;
                    held.lockedByDisplayName = lockedByDisplayName;
                    held.lockedByPrincipalName = lockedByPrincipalName;
                    held.lockTimestamp = lockTimestamp;
                    UnsavedChanges = true;
                }
            }
        }

        public void UpdateImportedByInfo(string id, string importedToFileId, string importedToFileName, string importedBy, string importedByDisplayName,
            string importedByPrincipalName, DateTime importedAtTimestamp, DateTime importedAtLastChangedTimestamp)
        {
            lock (this)
            {
                var held = IdLookup(id);
                if (held != null)
                {
                    held.importedToFileId = importedToFileId;
                    held.importedToFileName = importedToFileName;
                    held.importedBy = importedBy;
                    held.importedByDisplayName = importedByDisplayName;
                    held.importedByPrincipalName = importedByPrincipalName;
                    held.importedAtTimestamp = importedAtTimestamp;
                    held.importedAtLastChangedTimestamp = importedAtLastChangedTimestamp;
                    UnsavedChanges = true;
                }
            }
        }

        /// <summary>
        /// Reads the files from the start of the stream; an empty stream holds none.
        /// </summary>
        public void LoadFromStream(Stream stream)
        {
            lock (this)
            {
                stream.Seek(0, SeekOrigin.Begin);
                string json = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                _project = string.IsNullOrWhiteSpace(json) ? new Project() : JsonConvert.DeserializeObject<Project>(json) ?? new Project();
                UnsavedChanges = false;
            }
        }

        /// <summary>
        /// Writes the files over the stream's content.
        /// </summary>
        public void SaveToStream(Stream stream)
        {
            lock (this)
            {
                byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(_project, Formatting.Indented));
                stream.SetLength(0);
                stream.Write(json, 0, json.Length);
                stream.Flush();
                UnsavedChanges = false;
            }
        }
    }
}
