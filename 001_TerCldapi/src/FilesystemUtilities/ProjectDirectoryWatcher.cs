using System;
using System.Collections.Generic;
using System.IO;
using TerCldapi.Utils;
using ValroLor;

namespace TerCldapi.FilesystemUtilities
{
   /// <summary>
   /// Forwards create, change and rename events for non-ignored files with nonzero size under a
   /// folder tree. Deletions are not watched.
   /// </summary>
   public class ProjectDirectoryWatcher : IDisposable
   {
      private FileSystemEventHandler m_FileEvent;
      private StatusAction m_sa;
      private FileSystemWatcher m_ProjectMonitor;
      private List<string> m_DirectoryIgnoreFilter;
      private List<string> m_FileIgnoreFilter;

      public ProjectDirectoryWatcher(string directoryToMonitor, List<string> fileIgnoreFilter, List<string> directoryIgnoreFilter, FileSystemEventHandler fileSystemEventHandler, StatusAction sa)
      {
         m_FileIgnoreFilter = fileIgnoreFilter;
         m_DirectoryIgnoreFilter = directoryIgnoreFilter;
         m_FileEvent = fileSystemEventHandler;
         m_sa = sa;

         m_ProjectMonitor = new System.IO.FileSystemWatcher();
         m_ProjectMonitor.Path = directoryToMonitor;

         m_ProjectMonitor.Changed += new System.IO.FileSystemEventHandler(ProjectMonitor_Changed);
         m_ProjectMonitor.Created += new System.IO.FileSystemEventHandler(ProjectMonitor_Created);
         m_ProjectMonitor.Renamed += new System.IO.RenamedEventHandler(ProjectMonitor_Renamed);

         // Might not be necessary, but can help avoid unnecessary upload activity
         // Not include CreationTime in NotifyFilter, since changing file contents in some apps cause update to this field (which is odd), which interpreted as modification by CldApi.
         // This caused some files to be uploaded again and again. Make changes in ModelView (Bentley Power ViewPro 2.13) to see.
         m_ProjectMonitor.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite; 

         m_ProjectMonitor.IncludeSubdirectories = true;
      }

      // Define the event handlers.
      private void ProjectMonitor_Renamed(object sender, System.IO.FileSystemEventArgs e)
      {
         if (IsAllowedFile(e.FullPath))
         {
            this.m_FileEvent?.Invoke(sender, e);
         }
      }

      private void ProjectMonitor_Created(object sender, System.IO.FileSystemEventArgs e)
      {
         if (IsAllowedFile(e.FullPath))
         {
            this.m_FileEvent?.Invoke(sender, e);
         }
      }

      private void ProjectMonitor_Changed(object sender, System.IO.FileSystemEventArgs e)
      {
         if (IsAllowedFile(e.FullPath))
         {
            this.m_FileEvent?.Invoke(sender, e);
         }
      }

      /// <summary>
      /// Any error, such as a path that is too long, counts as ignored, so that file is skipped
      /// rather than raising an event.
      /// </summary>
      private bool IsIgnoredFile(string filePath)
      {
         try
         {
            return FileFilterHelper.FolderWildCardMatch(Path.GetDirectoryName(filePath), m_DirectoryIgnoreFilter) || FileFilterHelper.FileNameWildCardMatch(filePath, m_FileIgnoreFilter);
         }
         catch (Exception e)
         {
            if (e is PathTooLongException)
            {
               m_sa?.Invoke(StatusEventType.PathTooLong, 200, filePath);
            }
            ValroLor.Logger.Error(e);
            return true;
         }
      }

      /// <summary>
      /// Returns 0 if content size cannot be determined (i.e. because of unauthorized access to file) or if file does not exist
      /// </summary>
      /// <param name="fullPath"></param>
      /// <returns></returns>
      private static long GetContentSize(string fullPath)
      {
         try
         {
            var fileInfo = new FileInfo(fullPath);
            if (fileInfo.Exists)
            {
               return fileInfo.Length;
            }
         }
         catch
         {
         }
         return 0L;
      }

      /// <summary>
      /// Return true only for files that are not ignored and have content size greater than 0
      /// </summary>
      /// <param name="fullPath"></param>
      /// <returns></returns>
      private bool IsAllowedFile(string fullPath)
      {
         if (string.IsNullOrEmpty(fullPath))
         {
            return false;
         }

         if (IsIgnoredFile(fullPath))
         {
            return false;
         }
         var contentSize = GetContentSize(fullPath);
         return contentSize > 0L;
      }

      public void StartWatching()
      {
         m_ProjectMonitor.EnableRaisingEvents = true;
      }

      public void StopWatching()
      {
         m_ProjectMonitor.EnableRaisingEvents = false;
      }

      public void Dispose()
      {
         m_ProjectMonitor.Dispose();
      }
   }
}
