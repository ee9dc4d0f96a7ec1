/*
 * Plain data shapes for requests to and responses from a remote file service: adding files (empty
 * or backed by uploaded blobs), updating, renaming, locking, rsync patch details, model parts,
 * file history and revisions. The only logic is in the constructors and in FileRevision.status.
 * Several list wrappers create their list in the constructor, so callers can Add at once without a
 * null check.
 */
using System;
using System.Collections.Generic;

namespace TerCldapi.ApiModels
{
   /// <summary>
   /// Response for a patch download: the file's metadata, handled by the FileWithMetaData base,
   /// plus the URL of the blob that holds the patch.
   /// </summary>
   internal class DownloadPatchResponseData : FileWithMetaData
   {
      public DownloadPatchResponseData()
      { }

      /// <summary>
      /// Passes the metadata to the matching base constructor and only sets the patch URL here.
      /// </summary>
      public DownloadPatchResponseData(FileWithMetaData metadata, string patchBlobUrl) : base(metadata)
      {
         this.patchBlobUrl = patchBlobUrl;
      }
      /// <summary>
      /// Same as the overload above, but starts from ExtendedMetadata instead of FileWithMetaData.
      /// </summary>
      public DownloadPatchResponseData(ExtendedMetadata metadata, string patchBlobUrl) : base(metadata)
      {
         this.patchBlobUrl = patchBlobUrl;
      }
      public string patchBlobUrl { get; set; }
   }

   /// <summary>
   /// Adds four groups of who-and-when fields to Metadata: lock, creation, last modification and
   /// import. Each user is given as an id, a display name and a principal name. A DateTime that is
   /// never set keeps default(DateTime).
   /// </summary>
   public class ExtendedMetadata : Metadata
   {
      public string lockedBy { get; set; }
      public string lockedByDisplayName { get; set; }
      public string lockedByPrincipalName { get; set; }
      public DateTime lockTimestamp { get; set; }

      public string createdBy { get; set; }
      public string createdByDisplayName { get; set; }
      public string createdByPrincipalName { get; set; }
      public DateTime creationTimestamp { get; set; }

      public string lastModifiedBy { get; set; }
      public string lastModifiedByDisplayName { get; set; }
      public string lastModifiedByPrincipalName { get; set; }
      public DateTime lastModifiedTimestamp { get; set; }

      public string importedBy { get; set; }
      public string importedByPrincipalName { get; set; }
      public string importedByDisplayName { get; set; }
      public string importedToFileId { get; set; }
      public string importedToFileName { get; set; }
      public DateTime importedAtTimestamp { get; set; }
      public DateTime importedAtLastChangedTimestamp { get; set; }
   }

   /// <summary>
   /// One file to add from content already uploaded: it names the content blob and the signature
   /// blob, and carries the local MD5 and size.
   /// </summary>
   internal class FileAddInput : BaseEntity
   {
      public string name { get; set; }
      public string path { get; set; }
      public string fileBlobId { get; set; }
      public string fileSignatureBlobId { get; set; }
      public bool isCompressed { get; set; }
      public string md5Local { get; set; }
      public long contentSizeLocal { get; set; }
   }

   internal class FilesAddInput : BaseEntity
   {
      public List<FileAddInput> files { get; set; }

      public FilesAddInput()
      {
         files = new List<FileAddInput>();
      }
   }

   /// <summary>
   /// A file to add with only a name and path, which is why it has no blob ids, hash or size.
   /// </summary>
   internal class EmptyFileAddInput : BaseEntity
   {
      public string name { get; set; }
      public string path { get; set; }
   }

   internal class EmptyFilesAddInput : BaseEntity
   {
      public List<EmptyFileAddInput> files { get; set; }
      public List<string> tagIds { get; set; }

      /// <summary>
      /// Both lists start empty, not null, so a request with no tags still carries an empty tagIds
      /// list.
      /// </summary>
      public EmptyFilesAddInput()
      {
         files = new List<EmptyFileAddInput>();
         tagIds = new List<string>();
      }
   }

   /// <summary>
   /// One entry in a file's history: the metadata at that point, who made the change, its type as
   /// free text, and when it happened.
   /// </summary>
   public class FileHistoryInfo : BaseEntity
   {
      public Metadata metadata { get; set; }
      public string userUniqueId { get; set; }
      public string userDisplayName { get; set; }
      public string userPrincipalName { get; set; }
      public string changeType { get; set; }
      public DateTime changeDateTime { get; set; }
   }

   public class FileRevision : BaseEntity
   {
      public FileHistoryInfo file { get; set; }
      public string jobId { get; set; }

      private String _status;
      public String status
      {
         get
         {
            return _status;
         }
         // Stores the value only if Enum.TryParse accepts it for PatchJobStatus: a member name,
         // matched case-sensitively, or a numeric string. Anything else, null included, is dropped
         // and the previous value stays. Setting "Failed" stores it; setting "failed" leaves
         // _status unchanged, which is null at first.
         set
         {
            PatchJobStatus result;
            if (Enum.TryParse(value, out result))
               _status = value;
         }
      }
      public string blobUrl { get; set; }
   }

   /// <summary>
   /// The rsync result for one existing file: the patch blob to apply, the new signature blob, and
   /// the expected MD5 and size after the patch.
   /// </summary>
   internal class FileRsyncInfo : BaseEntity
   {
      public string id { get; set; }
      public string patchBlobId { get; set; }
      public string fileSignatureBlobId { get; set; }
      public string md5Local { get; set; }
      public long contentSizeLocal { get; set; }
   }

   internal class FilesRsyncInfo
   {
      public List<FileRsyncInfo> filesRsyncInfo;

      public FilesRsyncInfo()
      {
         filesRsyncInfo = new List<FileRsyncInfo>();
      }
   }

   /// <summary>
   /// Unlike the other wrappers, this class has no constructor, so both lists are null until they
   /// are assigned.
   /// </summary>
   public class FilesToScheduleSend
   {
      public List<string> unitTypes { get; set; }
      public List<string> filesIds { get; set; }
   }

   internal class ImportedIntoModel
   {
      public string importedIntoFileId { get; set; }
   }

   public class ModelPart : BaseEntity
   {
      public string fileId { get; set; }
      public string type { get; set; }
      public string coordinateSystem { get; set; }
      public string description { get; set; }
      public string logicalId { get; set; }
   }

   public class ModelParts
   {
      public List<ModelPart> modelParts;

      public ModelParts()
      {
         modelParts = new List<ModelPart>();
      }
   }

   /// <summary>
   /// Identifies the file to lock by id, and by the MD5 and revision number the caller holds.
   /// </summary>
   public class FileToLock : BaseEntity
   {
      public string id { get; set; }
      public string md5 { get; set; }
      public int rev { get; set; }
      public FileToLock() { }
      public FileToLock(string lockId, string lockMd5, int lockRev)
      {
         id = lockId;
         md5 = lockMd5;
         rev = lockRev;
      }
   }

   public class FilesToLock
   {
      public List<FileToLock> files;

      public FilesToLock()
      {
         files = new List<FileToLock>();
      }
   }

   /// <summary>
   /// Lock request by id alone, with no MD5 or revision.
   /// </summary>
   public class FileToLockUnversioned : BaseEntity
   {
      public string id { get; set; }
      public FileToLockUnversioned() { }
      public FileToLockUnversioned(string lockId)
      {
         id = lockId;
      }
   }

   public class FilesToLockUnversioned
   {
      public List<FileToLockUnversioned> files;

      public FilesToLockUnversioned()
      {
         files = new List<FileToLockUnversioned>();
      }
   }

   internal class FileToRename : BaseEntity
   {
      public string id { get; set; }
      public string name { get; set; }
      public string path { get; set; }
   }

   internal class FilesToRename
   {
      public List<FileToRename> files;

      public FilesToRename()
      {
         files = new List<FileToRename>();
      }
   }

   /// <summary>
   /// New content for an existing file, given by id: blobs, compression flag, and local MD5 and
   /// size.
   /// </summary>
   internal class FileToUpdate : BaseEntity
   {
      public string id { get; set; }
      public string fileBlobId { get; set; }
      public string fileSignatureBlobId { get; set; }
      public bool isCompressed { get; set; }
      public string md5Local { get; set; }
      public long contentSizeLocal { get; set; }
   }

   internal class FilesToUpdate
   {
      public List<FileToUpdate> files;

      public FilesToUpdate()
      {
         files = new List<FileToUpdate>();
      }
   }
}
