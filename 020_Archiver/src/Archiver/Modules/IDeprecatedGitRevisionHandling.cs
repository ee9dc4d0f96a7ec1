/*
 * Declares a contract for making backups, restoring revisions in place or into a subdirectory, and
 * listing revisions; directory copying and cleaning report each item through caller-supplied
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Archiver.Domain;

namespace Archiver.Modules {
    internal interface IDeprecatedGitRevisionHandling {
        /// <summary>
        /// Both strings default to empty when omitted.
        /// </summary>
        bool boBackup(string sName = "", string sComment = "");
        bool boRestoreRevision(Revision revision);
        bool boRestoreToSubDir(Revision revision);
        void vCopyDirectoryWithCopyEvent(DirectoryInfo source, DirectoryInfo target, bool boGit, Action<string> copyEvent);
        void vCleanDirForRestore(DirectoryInfo sDir, Action<string> deleteAction);
        IEnumerable<Revision> GetAllRevisions();
        Revision GetRevisionHead();
    }
}
