/*
 * Keeps the list of included directories under one root folder and stores it as indented JSON in a
 * settings file. Each added directory is checked against the root and the ignore filter, and the
 * first entry must be the root. Loading replaces the list and forces fixed settings on the root
 * and on two known subfolders. It then creates any folders that are missing on disk. Upload and
 * download checks find the entry for a file's folder and read that entry's mode for the current
 * user. If an earlier load failed, these checks try loading again first. Every method that reads
 * or changes the list locks on this instance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TerCldapi.Utils;

namespace TerCldapi.FilesystemUtilities
{
   public class DirectoryModel
   {
      /// <summary>
      /// LoadFromFile and SetDirectories replace this object as a whole, so read it again under the
      /// lock rather than keeping a reference to it.
      /// </summary>
      IncludeDirectories m_IncludeDirectories = null;

      public string FullPathToRootDirectory { get; private set; }
      public string FullPathToFileOnDisk { get; private set; }

      /// <summary>
      /// Passed to GetOfficeMode/GetFieldMode so that a per-user override on an entry wins over the
      /// entry's own mode.
      /// </summary>
      private string CurrentLoggedInUserId { get; set; }

      /// <summary>
      /// Set to true when a load throws. ClearFileForDownload and ClearFileForUpload test it and
      /// call LoadFromFile again before they answer.
      /// </summary>
      public bool MustReloadFromDisk { get; set; }

      public List<string> DirectoryIgnoreFilter { get; set; }

      /// <summary>
      /// Controls which add is allowed, by entry count. 0 entries: true only for a root add. 1
      /// entry: true for both kinds. 2 or more: true only for a non-root add. This forces the root
      /// to be added first.
      /// </summary>
      private bool isRootDirFirst(bool testForRootDir)
      {
         int dirCount = DirCount();
         if (dirCount == 0 && !testForRootDir)
         {
            return false;
         }
         else if (dirCount > 1)
         {
            if (testForRootDir)
            {
               return false;
            }
         }

         return true;
      }

      public DirectoryModel(string pathToRootDir, string pathToFileOnDisk, List<string> directoryIgnoreFilter, string userId)
      {
         // Turns forward slashes into backslashes so all later prefix tests compare like with
         // like. A null file path is kept as null, and Save/Load then do nothing.
         this.FullPathToRootDirectory = pathToRootDir.Replace("/", "\\");
         this.FullPathToFileOnDisk = pathToFileOnDisk?.Replace("/", "\\");
         this.CurrentLoggedInUserId = userId;
         this.DirectoryIgnoreFilter = directoryIgnoreFilter;
         m_IncludeDirectories = new IncludeDirectories();
      }

      #region Handling of folders

      public int DirCount()
      {
         return m_IncludeDirectories.directories.Count();
      }

      /// <summary>
      /// Example: root "C:\Data\Proj" and input "C:/Data/Proj/Sub/" become "C:\Data\Proj\Sub". That
      /// path passes FileHasValidPath, and the text after the root's last backslash gives
      /// "Proj\Sub". Relative paths therefore always begin with the root folder's own name.
      /// </summary>
      public bool GetRelativePath(string fullPathToDir, out string relativePath)
      {
         bool result = false;
         relativePath = null;

         fullPathToDir = fullPathToDir.Replace("/", "\\");

         // Truncate final backslash if present
         if (fullPathToDir.LastIndexOf("\\") == (fullPathToDir.Length - 1))
         {
            // Without this trim, "C:\Data\Proj\" would give the relative path "Proj\" and would
            // not equal the stored "Proj".
            fullPathToDir = fullPathToDir.Substring(0, fullPathToDir.Length - 1);
         }

         // Assemble path
         if (FileHasValidPath(fullPathToDir))
         {
            relativePath = fullPathToDir.Substring(FullPathToRootDirectory.LastIndexOf("\\") + 1);
            result = true;
         }

         return result;
      }

      public bool IsIgnoredFolder(string fullPathToDir)
      {
         return FileFilterHelper.FolderWildCardMatch(fullPathToDir, DirectoryIgnoreFilter);
      }

      /// <summary>
      /// The prefix test ignores case. It also requires the path to be exactly the root or to have
      /// a backslash right after it. So "C:\Data\Project" is rejected for root "C:\Data\Proj", and
      /// "C:\Data\Proj\X" is accepted.
      /// </summary>
      private bool FileHasValidPath(string fullPathToFile)
      {
         if (fullPathToFile.StartsWith(FullPathToRootDirectory, StringComparison.CurrentCultureIgnoreCase))
         {
            if (fullPathToFile.Length == FullPathToRootDirectory.Length)
            {
               return true;
            }
            // The search starts at the root's last character, so it finds the first backslash at
            // or after the end of the root. That backslash must sit exactly at the root's length.
            if (fullPathToFile.IndexOf("\\", FullPathToRootDirectory.Length - 1) == FullPathToRootDirectory.Length)
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// While the list is empty, any path is accepted (the root add). After that, the path must
      /// lie strictly below the root; the root itself no longer passes, unlike in FileHasValidPath.
      /// </summary>
      private bool IsValidPath(string fullPathToAdd)
      {
         if (DirCount() >= 1)
         {
            if (fullPathToAdd.StartsWith(FullPathToRootDirectory, StringComparison.CurrentCultureIgnoreCase) && fullPathToAdd.IndexOf("\\", FullPathToRootDirectory.Length - 1) == FullPathToRootDirectory.Length)
            {
               return true;
            }
            else
            {
               return false;
            }
         }
         else
         {
            return true;
         }
      }

      /// <summary>
      /// Checks run in this order: root-first rule, then the path must be under the root (non-root
      /// only), then the ignore filter on the full path. Any failure returns false and adds
      /// nothing.
      /// </summary>
      public bool AddDirectory(IncludeDirectory dirToAdd, string fullPathToDir, bool rootDir = false)
      {
         // Locks on the instance, the same lock every list method uses. C# locks can be
         // re-entered, so the nested calls below do not deadlock.
         lock (this)
         {
            fullPathToDir = fullPathToDir.Replace("/", "\\");

            if (isRootDirFirst(rootDir))
            {
               if (!rootDir)
               {
                  if (!IsValidPath(fullPathToDir))
                  {
                     return false;
                  }
               }

               if (IsIgnoredFolder(fullPathToDir))
               {
                  return false;
               }

               m_IncludeDirectories.directories.Add(dirToAdd);
               return true;
            }
            else
            {
               return false;
            }
         }
      }

      /// <summary>
      /// Builds a new entry from the given values, under the same checks as the overload above.
      /// Nothing looks for an existing entry with the same path, so adding one twice stores two
      /// entries.
      /// </summary>
      public bool AddDirectory(string dirName, string dirPath,
                               bool dirRecurse, DirSyncMode officeSyncMode, DirSyncMode fieldSyncMode,
                               string fullPathToDir,
                               bool rootDir = false, bool isNewEntry = false, List<UserSpecificMode> UserMode = null)
      {
         lock (this)
         {
            fullPathToDir = fullPathToDir.Replace("/", "\\");

            if (isRootDirFirst(rootDir))
            {
               if (!rootDir)
               {
                  if (!IsValidPath(fullPathToDir))
                  {
                     return false;
                  }
               }

               if (IsIgnoredFolder(fullPathToDir))
               {
                  return false;
               }

               IncludeDirectory dirToAdd = new IncludeDirectory();
               dirToAdd.Name = dirName;
               dirToAdd.Path = dirPath;
               dirToAdd.Recurse = dirRecurse;
               dirToAdd.OfficeMode = officeSyncMode;
               dirToAdd.FieldMode = fieldSyncMode;
               dirToAdd.NewEntry = isNewEntry;
               dirToAdd.UserMode = UserMode;

               m_IncludeDirectories.directories.Add(dirToAdd);

               return true;
            }
            else
            {
               return false;
            }
         }
      }

      /// <summary>
      /// Works out Path and Name from a full folder path, then calls the overload above. Example:
      /// "C:\Data\Proj\Sub\" with root "C:\Data\Proj" gives Path "Proj\Sub" and Name "Sub". A path
      /// outside the root returns false here.
      /// </summary>
      public bool AddDirectory(bool dirRecurse, DirSyncMode officeSyncMode, DirSyncMode fieldSyncMode,
                               string fullPathToDir,
                               bool rootDir = false, bool isNewEntry = false, List<UserSpecificMode> UserMode = null)
      {
         lock (this)
         {
            fullPathToDir = fullPathToDir.Replace("/", "\\");

            if (!GetRelativePath(fullPathToDir, out string dirPath))
            {
               return false;
            }

            // The ignore filter is applied to the relative path here, and again to the full path
            // inside the called overload; either match rejects the folder.
            if (IsIgnoredFolder(dirPath))
            {
               return false;
            }

            // Truncate final backslash if present
            if (fullPathToDir.LastIndexOf("\\") == (fullPathToDir.Length - 1))
            {
               fullPathToDir = fullPathToDir.Substring(0, fullPathToDir.Length - 1);
            }

            // Extract directory name
            string dirName = fullPathToDir.Substring(fullPathToDir.LastIndexOf("\\") + 1);


            // Passes the trimmed full path, so the called overload's checks see the same form that
            // GetRelativePath accepted.
            return AddDirectory(dirName, dirPath, dirRecurse, officeSyncMode, fieldSyncMode, fullPathToDir, rootDir, isNewEntry, UserMode);
         }
      }

      public void RemoveDirectory(IncludeDirectory dirToRemove)
      {
         lock (this)
         {
            m_IncludeDirectories.directories.Remove(dirToRemove);
         }
      }

      /// <summary>
      /// Compares names ignoring case, and removes only the first match when several entries share
      /// the name.
      /// </summary>
      public void RemoveDirectory(string name)
      {
         lock (this)
         {
            IncludeDirectory dirToRemove = m_IncludeDirectories.directories.FirstOrDefault((dir) => string.Equals(dir.Name, name, StringComparison.CurrentCultureIgnoreCase));
            if (dirToRemove != null)
            {
               m_IncludeDirectories.directories.Remove(dirToRemove);
            }
         }
      }
      #endregion

      #region Load/Save
      /// <summary>
      /// Does nothing without a settings path. Writes only when at least one entry exists, so an
      /// empty model leaves any earlier file on disk untouched.
      /// </summary>
      public void SaveToFile()
      {
         if (string.IsNullOrEmpty(FullPathToFileOnDisk))
         {
            return;
         }

         lock (this)
         {
            // Make sure that the settings directory exists
            string settingsDirectory = Path.GetDirectoryName(FullPathToFileOnDisk);
            if (!Directory.Exists(settingsDirectory))
            {
               Directory.CreateDirectory(settingsDirectory);
            }

            if (m_IncludeDirectories.directories != null && m_IncludeDirectories.directories.Count > 0)
            {
               // Serialize
               string jsonString = JsonConvert.SerializeObject(m_IncludeDirectories, Newtonsoft.Json.Formatting.Indented);

               // Write to file
               File.WriteAllText(FullPathToFileOnDisk, jsonString);
            }

         }
      }

      /// <summary>
      /// A missing or unset file returns false without setting the reload flag. An exception while
      /// reading, parsing, fixing or creating folders puts the previous list back, returns false
      /// and sets MustReloadFromDisk.
      /// </summary>
      public bool LoadFromFile()
      {
         bool result = false;
         MustReloadFromDisk = false;

         if (string.IsNullOrEmpty(FullPathToFileOnDisk))
         {
            return false;
         }

         // Check that the file exists
         if (!File.Exists(FullPathToFileOnDisk))
         {
            return false;
         }

         lock (this)
         {
            // Keeps the old list so it can be put back if any step in the try block throws.
            IncludeDirectories previous = m_IncludeDirectories;
            try
            {
               string jsonString = File.ReadAllText(FullPathToFileOnDisk);
               m_IncludeDirectories = JsonConvert.DeserializeObject<IncludeDirectories>(jsonString);
               // Runs inside the try block. If the JSON is literally null, or any of the three
               // fixed entries is missing, the exception it throws makes the whole load fail.
               FixInvalidSettings();
               CreateNecessaryFolders();

               result = true;
               MustReloadFromDisk = false;
            }
            catch (Exception)
            {
               m_IncludeDirectories = previous;
               result = false;

               // It looks like it happens quite often that the file is still in the process of being saved when accessing it, so we try next time.
               MustReloadFromDisk = true;
            }
         }
         return result;
      }

      /// <summary>
      /// Looks up the root, "Pictures" and "Field Registration" entries by exact path
      /// (ignoreRecurse true). It forces their names and modes, and clears recursion and user
      /// overrides on the root and on Field Registration. If any of the three is missing, GetIncDir
      /// returns null and the next assignment throws. Last, it drops every entry whose relative
      /// path matches the ignore filter.
      /// </summary>
      private void FixInvalidSettings()
      {
         // Fix bad settings for entry folder root
         IncludeDirectory rootDir = GetIncDir(FullPathToRootDirectory, true);
         rootDir.FieldMode = DirSyncMode.Download;
         rootDir.OfficeMode = DirSyncMode.UpAndDown;
         rootDir.Recurse = false;
         rootDir.UserMode = null;

         // Fix bad name for entry folder subdir, since name field is not updated when entry folder moved in file share.
         IncludeDirectory picturesDir = GetIncDir(Path.Combine(FullPathToRootDirectory, "Pictures"), true);
         picturesDir.Name = "Pictures";

         IncludeDirectory fieldDir = GetIncDir(Path.Combine(FullPathToRootDirectory, "Field Registration"), true);
         fieldDir.Name = "Field Registration";
         fieldDir.FieldMode = DirSyncMode.None;
         fieldDir.OfficeMode = DirSyncMode.Download;
         fieldDir.Recurse = false;
         fieldDir.UserMode = null;

         // Remove eventual filtered path coming from cldapi.directories.json
         m_IncludeDirectories.directories.RemoveAll((dir) => IsIgnoredFolder(dir.Path));
      }

      /// <summary>
      /// Create missing folders in entry folder, as defined in directory model
      /// </summary>
      private void CreateNecessaryFolders()
      {
         // Each Path begins with the root folder's name, so it is joined to the root's parent.
         // Example: root "C:\Data\Proj" and Path "Proj\Sub" give "C:\Data\Proj\Sub".
         foreach (IncludeDirectory dir in m_IncludeDirectories.directories)
         {
            // Combine parent of root directory and relative dir path.
            string fullPath = Path.Combine(Path.GetDirectoryName(FullPathToRootDirectory), dir.Path);

            // if not exist, create directories.
            if (!Directory.Exists(fullPath))
            {
               // A folder that cannot be created is skipped, and the next entries are still
               // handled.
               try
               {
                  Directory.CreateDirectory(fullPath);
               }
               catch
               {
               }
            }
         }
      }
      #endregion

      #region Handling of files
      /// <summary>
      /// Matches the file's folder, not the file path. The scan runs from the end, so when two
      /// entries fit, the one added later wins; GetIncDir scans from the start instead. Returns
      /// null for folders outside the root or not covered by any entry.
      /// </summary>
      public IncludeDirectory FindFileDirectoryInModel(string fullPathToFile)
      {
         lock (this)
         {
            string fullPath = Path.GetDirectoryName(fullPathToFile);
            if (GetRelativePath(fullPath, out string relativePath))
            {
               for (int i = m_IncludeDirectories.directories.Count - 1; i >= 0; i--)
               {
                  IncludeDirectory dir = m_IncludeDirectories.directories[i];
                  // An exact match works whatever Recurse is set to. A deeper folder matches only
                  // a recursive entry, and only at a path-segment boundary: "Proj\Sub\A" matches
                  // "Proj\Sub", while "Proj\SubX" does not.
                  if (string.Equals(relativePath, dir.Path, StringComparison.CurrentCultureIgnoreCase))
                  {
                     return dir;
                  }
                  else if (dir.Recurse && relativePath.StartsWith(dir.Path, StringComparison.CurrentCultureIgnoreCase))
                  {
                     if (relativePath.Length == dir.Path.Length)
                     {
                        return dir;
                     }
                     else if (relativePath.IndexOf("\\", dir.Path.Length - 1) == dir.Path.Length)
                     {
                        return dir;
                     }
                  }
               }
            }
            return null;
         }
      }

      /// <summary>
      /// Any exception from Path.GetDirectoryName becomes null, so callers can treat a bad path as
      /// "not allowed".
      /// </summary>
      private string TryGetDirectoryName(string fullPathToFile)
      {
         try
         {
            return Path.GetDirectoryName(fullPathToFile);
         }
         catch
         {
            return null;
         }
      }

      /// <summary>
      /// Downloads are allowed only when the folder is not ignored, an entry covers it, and the
      /// chosen mode (field or office, user override first) is Download or UpAndDown. Any other
      /// case, including an unknown folder, returns false.
      /// </summary>
      public bool ClearFileForDownload(string fullPathToFile, bool fieldMode)
      {
         // Automatic detection of external changes to the model file from time to time
         if (MustReloadFromDisk)
         {
            // This call runs outside the instance lock; the later lookups lock on their own.
            LoadFromFile();
         }
         string dirName = TryGetDirectoryName(fullPathToFile);
         if (string.IsNullOrEmpty(dirName))
            return false;
         if (IsIgnoredFolder(dirName))
         {
            return false;
         }
         IncludeDirectory incDir = FindFileDirectoryInModel(fullPathToFile);
         if (incDir != null)
         {
            DirSyncMode modeToUse = DirSyncMode.None;
            if (fieldMode)
            {
               modeToUse = incDir.GetFieldMode(CurrentLoggedInUserId);
            }
            else
            {
               modeToUse = incDir.GetOfficeMode(CurrentLoggedInUserId);
            }

            if ((modeToUse == DirSyncMode.Download) || (modeToUse == DirSyncMode.UpAndDown))
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Mirrors ClearFileForDownload, but allows Upload or UpAndDown.
      /// </summary>
      public bool ClearFileForUpload(string fullPathToFile, bool fieldMode)
      {
         // Automatic detection of external changes to the model file from time to time
         if (MustReloadFromDisk)
         {
            LoadFromFile();
         }

         string dirName = TryGetDirectoryName(fullPathToFile);
         if (string.IsNullOrEmpty(dirName))
         {
            return false;
         }

         if (IsIgnoredFolder(dirName))
         {
            return false;
         }

         IncludeDirectory incDir = FindFileDirectoryInModel(fullPathToFile);
         if (incDir != null)
         {
            DirSyncMode modeToUse = DirSyncMode.None;
            if (fieldMode)
            {
               modeToUse = incDir.GetFieldMode(CurrentLoggedInUserId);
            }
            else
            {
               modeToUse = incDir.GetOfficeMode(CurrentLoggedInUserId);
            }

            if ((modeToUse == DirSyncMode.Upload) || (modeToUse == DirSyncMode.UpAndDown))
            {
               return true;
            }
         }

         return false;
      }
      #endregion

      #region Access methods
      /// <summary>
      /// Finds the entry for a folder. A recursive entry also covers its subfolders unless
      /// ignoreRecurse is set, which forces an exact path match. The scan runs from the start and
      /// the first fitting entry wins. A folder outside the root or not covered returns null.
      /// </summary>
      public IncludeDirectory GetIncDir(string folderPath, bool ignoreRecurse = false)
      {
         lock (this)
         {
            /*
             * This method is called from several places to obtain information about a folder. 
             * The folder names are often registered as non-recursive inc. dirs, but a folder may actually 
             * be a sub-folder of this non-recursive dir inc. dir.
             * Instead of complicating the caller code with iterations to handle subdirs, we just return the info
             * of the parent folder in this case.
             * There is currently no situation where different rules apply to a subdir tree and a parent folder
             */
            if (GetRelativePath(folderPath, out string relPath))
            {
               foreach (IncludeDirectory dir in m_IncludeDirectories.directories)
               {
                  // For a recursive entry, a path that fails the prefix test never reaches the
                  // exact check below. This is fine, because an exact match always passes the
                  // prefix test.
                  if (!ignoreRecurse && dir.Recurse)
                  {
                     // Accommodate when dir is recursive, i.e. accept if dir included by recursion
                     if (relPath.StartsWith(dir.Path, StringComparison.CurrentCultureIgnoreCase) &&
                        (relPath.Length == dir.Path.Length || (relPath.IndexOf("\\", dir.Path.Length - 1) == dir.Path.Length)))
                     {
                        return dir;
                     }
                  }
                  else // Non recursive dir
                  {
                     // Must match dir path exactly
                     if (string.Equals(relPath, dir.Path, StringComparison.CurrentCultureIgnoreCase))
                     {
                        return dir;
                     }
                  }
               }
            }
            return null;
         }
      }

      /// <summary>
      /// Makes a copy of the list of include dirs
      /// </summary>
      /// <returns></returns>
      public List<IncludeDirectory> GetDirectories()
      {
         lock (this)
         {
            // The new list holds the same IncludeDirectory objects. Adding to or removing from it
            // leaves the model alone, but changing an entry's properties changes the model.
            return new List<IncludeDirectory>(m_IncludeDirectories.directories);
         }
      }

      /// <summary>
      /// Takes the other model's list object itself, so later adds or removes on either model show
      /// in both. Only this instance is locked, not the source model.
      /// </summary>
      public void SetDirectories(DirectoryModel directoryModel)
      {
         lock (this)
         {
            m_IncludeDirectories = directoryModel.m_IncludeDirectories;
         }
      }
      #endregion
   }
}
