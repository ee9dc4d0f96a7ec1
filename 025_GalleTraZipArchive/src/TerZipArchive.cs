/*
 * Wraps a single ZipArchive that Open creates or reads, depending on the mode, and that Close
 * disposes; the other methods act on whichever archive is open. GetEntries reports the entry paths
 * as a JSON message.
 */
using System.Collections.Generic;
using System.IO.Compression;
using Newtonsoft.Json;
using GalleTraCommon.JsonMessages;

namespace GalleTraZipArchive {
  public class TerZipArchive : ITerZipArchive {
    private ZipArchive zipArchive;

    /// <summary>
    /// Mode 0 creates a new archive and any other value opens it read-only; an archive already open
    /// is disposed first, so only one is held.
    /// </summary>
    public void Open(string archiveAbsolutePath, int openMode) {
      if (zipArchive != null) {
        zipArchive.Dispose();
      }
      zipArchive = ZipFile.Open(archiveAbsolutePath, openMode == 0 ? ZipArchiveMode.Create : ZipArchiveMode.Read);
    }

    public void AddFile(string absolutePath, string entryName) {
      zipArchive.CreateEntryFromFile(absolutePath, entryName);
    }

    public void Close() {
      if (zipArchive != null) {
        zipArchive.Dispose();
        zipArchive = null;
      }
    }

    public void ExtractEntryToFile(string entryName, string destinationAbsolutePath, bool overwrite) {
      zipArchive.GetEntry(entryName).ExtractToFile(destinationAbsolutePath, overwrite);
    }

    public string GetEntries() {
      JsonZipArchiveData jsonZipArchiveData = new JsonZipArchiveData();
      jsonZipArchiveData.component = "ZipArchive";
      jsonZipArchiveData.messageType = ZipArchiveMessageType.ZipArchiveEntriesData.ToString();
      jsonZipArchiveData.entries = new List<string>();
      // FullName keeps each entry's path inside the archive, including any folder prefix.
      foreach (ZipArchiveEntry zipArchiveEntry in zipArchive.Entries) {
        jsonZipArchiveData.entries.Add(zipArchiveEntry.FullName);
      }
      return JsonConvert.SerializeObject(jsonZipArchiveData);
    }
  }
}
