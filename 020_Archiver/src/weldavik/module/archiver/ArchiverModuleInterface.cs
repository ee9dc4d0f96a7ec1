/*
 * Entry-point contract for an archiver module, covering automatic and manual backups and copying
 * files into the project directory; its collaborators, such as the bridge, directories and
 * localization, arrive as method parameters.
 */
using Archiver.UI;
using Archiver.Util;
using weldavik.bridge.csharp;
using weldavik.bridge;

namespace weldavik.module.archiver {
    public interface ArchiverModuleInterface {
        void AutomaticBackupsUI(ArchiverNetInterface archiverBridge);
        void StartAutomaticBackups(IDirectories directories, ILocalization localization);
        void AutoBackup(bool forceBackup);
        void DoBackup(string revisionName, string description);
        void CopyFilesIntoProjectDirectory();
    }
}
