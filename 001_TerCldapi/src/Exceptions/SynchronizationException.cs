/*
 * Thrown when a file cannot take a synchronization lock because it is already synchronizing; the
 * message includes the file name and its current status.
 */
using System;
using TerCldapi.FilesystemUtilities;

namespace TerCldapi.Exceptions
{
   public class SynchronizationException : Exception
   {

      public SynchronizationException(string fileName, SyncStatus syncStatus) : 
         base(string.Format("Cannot add synchronization lock to file {0}, as it is already under synchronization: {1}", fileName, syncStatus))
      {
      }
   }
}
