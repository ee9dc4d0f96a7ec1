/*
 * Contract for opening one zip archive at a time, adding or extracting entries, and listing them.
 */
namespace GalleTraZipArchive {
  public interface ITerZipArchive {
    void Open(string archiveAbsolutePath, int openMode);
    void AddFile(string absolutePath, string entryName);
    void Close();
    string GetEntries();
    void ExtractEntryToFile(string entryName, string destinationAbsolutePath, bool overwrite);
  }
}
