/*
 * Works on the repository at RepositoryPath: configures it, commits, lists commits, and resets to
 * or clones a commit by id.
 */
using System.Collections.Generic;

namespace ClrLib.GIT.Intf
{
    public interface IGitWrapper
    {
        string RepositoryPath { get; }
        void ConfigDefaultSettings(string ignoreFile = null);
        IGitCommit Commit(string message = null);
        IList<IGitCommit> GetAllCommits();
        void ResetTo(string commitId);
        void CloneTo(string commitId, string targetDirectory);
    }
}
