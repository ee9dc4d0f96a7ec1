/*
 * Drives the git command-line program for one repository folder. Every git call goes through
 * Execute, which runs the executable through the injected IProcessStarter with the repository as
 * working directory and returns standard output. GitLogTranslator then parses log output into
 * IGitCommit values. The constructor runs git init when the folder has no .git folder, so the
 * other methods can assume a repository exists. CloneTo builds a second wrapper on the clone to
 * reset it, then strips the clone's .git folder so that only plain files remain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ClrLib.GIT.Intf;
using ClrLib.Interfaces;
using ClrLib.Logging.Intf;

namespace ClrLib.GIT.Impl
{
    /// <summary>
    /// Wrapper class to get a commanline-git utility for c#.
    /// </summary>
    public class GitWrapper : IGitWrapper
    {
        /// <summary>
        /// Wrapper for the commandline-git-utility.
        /// </summary>
        /// <param name="pathToGitExe">Path to the git.exe executable.</param>
        /// <param name="gitRepositoryPath">Directory where the repository is.</param>
        /// <param name="processStarter">Interface to start external applications. Needed to unit testing and mocking purposes.</param>
        /// <param name="logger">Optional. If not set, committ and file errors will not be logged.</param>
        public GitWrapper(string pathToGitExe, string gitRepositoryPath, IProcessStarter processStarter, LoggerInterface logger = null)
        {
            if (string.IsNullOrWhiteSpace(pathToGitExe))
                throw new ArgumentNullException("pathToGitExe");

            if (!File.Exists(pathToGitExe))
                throw new FileNotFoundException("git.exe not found.", pathToGitExe);

            if (string.IsNullOrWhiteSpace(gitRepositoryPath))
                throw new ArgumentNullException("gitRepositoryPath");

            if (processStarter == null)
                throw new ArgumentNullException("processStarter");

            m_exePath = pathToGitExe;
            // Backslashes become forward slashes, so C:\data\repo becomes C:/data/repo. This is
            // the form the init and clone commands receive.
            RepositoryPath = gitRepositoryPath.Replace('\\','/');
            m_processStarter = processStarter;
            m_logger = logger;

            InitIfNeeded();
        }

        private void InitIfNeeded()
        {
            // Nothing runs when .git exists. That is also the case for the wrapper CloneTo creates
            // on a freshly cloned folder.
            if(!Directory.Exists(Path.Combine(RepositoryPath, ".git")))
                Execute("init \"" + RepositoryPath + "\"");
        }

        public string RepositoryPath { get; }

        /// <summary>
        /// Sends one git config call per setting, in the repository folder. The excludes file is
        /// merged only when a path is given and that file exists.
        /// </summary>
        public void ConfigDefaultSettings(string ignoreFile = null)
        {
            //mandatory setting for locally
            ConfigUserEmail();
            //global settings
            ConfigSharedRepository();
            // With quotepath off, git prints non-ASCII file names as they are instead of as octal
            // escapes.
            ConfigQuotePath();
            // UTF-8 log output matches the UTF-8 decoding that ProcessStarter applies to captured
            // output.
            ConfigLogOutputEncoding();
            ConfigCommitEncoding();
            //ignore file for deleting/adding relevant things to commit
            if (!string.IsNullOrWhiteSpace(ignoreFile) && File.Exists(ignoreFile))
                ConfigExcludesFile(ignoreFile);
        }

        private void ConfigUserEmail()
        {
            Execute("config user.email archiver@tmp.com");
        }
        
        private void ConfigSharedRepository()
        {
            Execute("config core.sharedRepository true");
        }

        private void ConfigQuotePath()
        {
            Execute("config core.quotepath off");
        }

        private void ConfigLogOutputEncoding()
        {
            Execute("config i18n.logoutputencoding utf8");
        }

        private void ConfigCommitEncoding()
        {
            Execute("config i18n.commitencoding utf8");
        }

        private void ConfigExcludesFile(string excludesFile)
        {
            var repositoryExcludesFile = Path.Combine(RepositoryPath, ".git", "info", "exclude");

            // init from file
            if (!File.Exists(repositoryExcludesFile))
            {
                // WriteAllLines does not create folders, so .git/info is created first.
                Directory.CreateDirectory(Path.GetDirectoryName(repositoryExcludesFile));
                File.WriteAllLines(repositoryExcludesFile, File.ReadAllLines(excludesFile));
            }
            else
            {
                // load existing ignore file
                var repositoryExcludes = File.ReadAllLines(repositoryExcludesFile).ToList();
                // Append new lines from lines
                var ignoreFileLines = File.ReadAllLines(excludesFile);
                // The filter is lazy and checks the list as it grows in the loop below, so a line
                // repeated in the source file is added once. Example: with existing bin/ and
                // source lines bin/, obj/, obj/, only obj/ is appended.
                var newIgnoreFileContent = ignoreFileLines.Where(line => !string.IsNullOrWhiteSpace(line) && !repositoryExcludes.Contains(line));
                var anyNewIgnorelines = false;
                foreach (var currentNewRepositoryExcludesLine in newIgnoreFileContent)
                {
                    repositoryExcludes.Add(currentNewRepositoryExcludesLine);
                    anyNewIgnorelines = true;
                }
                // if needed write back
                if(anyNewIgnorelines)
                    File.WriteAllLines(repositoryExcludesFile, repositoryExcludes.Where(l => !string.IsNullOrWhiteSpace(l)));
            }
        }

        public IGitCommit Commit(string message = null)
        {
            //git add -A
            Execute("add -A");
            // add -A stages new, changed and deleted files. --allow-empty lets the commit succeed
            // with nothing staged, so the log read below always shows this call's commit.
            string cmd = "commit --allow-empty";
            if (!string.IsNullOrWhiteSpace(message))
                cmd += " -m\"" + EscapeQuotedArgument(message) +"\"";
            else
                cmd += " --allow-empty-message -m \"\"";
            Execute(cmd);

            // ISO dates keep the Date line in a form that DateTime.Parse in GitLogTranslator
            // accepts.
            var output = this.Execute("log -1 --date=iso");
            return GitLogTranslator.TranslateSingleLogToRevision(output);
        }

        private static string EscapeQuotedArgument(string value)
        {
            // Follows Windows argument quoting: backslashes before a quote are doubled and the
            // quote is escaped, so a\"b becomes a\\\"b. Trailing backslashes are doubled because a
            // closing quote follows, so dir\ becomes dir\\.
            var escaped = Regex.Replace(value, "(\\\\*)\"", "$1$1\\\"");
            return Regex.Replace(escaped, "(\\\\+)$", "$1$1");
        }

        public IList<IGitCommit> GetAllCommits()
        {
            var output = string.Empty;
            try
            {
                // git log fails in a repository with no commits. The catch then leaves output
                // empty, and TranslateLog returns an empty list.
                output = this.Execute("log --date=iso");
            }
            catch (Exception )
            {
                //no base commit
            }
            return GitLogTranslator.TranslateLog(output);
        }


        public void ResetTo(string commitId)
        {
            if (string.IsNullOrWhiteSpace(commitId))
                throw new ArgumentNullException("commitId");

            // A hard reset moves the branch and overwrites the working tree, which drops
            // uncommitted changes.
            Execute("reset --hard " + commitId);
        }

        public void CloneTo(string commitId, string targetDirectory)
        {
            if (string.IsNullOrWhiteSpace(commitId))
                throw new ArgumentNullException("commitId");

            if (string.IsNullOrWhiteSpace(targetDirectory))
                throw new ArgumentNullException("targetDirectory");

            if (!Directory.Exists(targetDirectory))
            {
                try
                {
                    Directory.CreateDirectory(targetDirectory);
                }
                catch (IOException e)
                {
                    throw new ArgumentException("Failed to create target directory '" + targetDirectory + "'.", "targetDirectory", e);
                }
            }
            

            Execute("clone \"" + RepositoryPath + "\" \"" + targetDirectory + "\"");

            // A second wrapper is needed because Execute always runs in its own RepositoryPath,
            // and this one runs git inside the clone.
            var gitWrapper = new GitWrapper(this.m_exePath, targetDirectory, m_processStarter, m_logger);
            gitWrapper.ResetTo(commitId);

            // remove .git from target copy
            string gitTargetPath = Path.Combine(targetDirectory, ".git");
            if (Directory.Exists(gitTargetPath))
            {
                // Directory.Delete without recursion needs an empty folder, so the contents are
                // removed first.
                CleanDirectory(gitTargetPath);
                Directory.Delete(gitTargetPath);
            }
        }

        private void CleanDirectory(string dir)
        {
            foreach (var item in Directory.GetDirectories(dir))
            {
                CleanDirectory(item);
                Directory.Delete(item);
            }
            foreach (var file in Directory.GetFiles(dir))
            {
                // Git marks its object files read-only, and clearing that attribute lets
                // File.Delete remove them.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }


        private string Execute(string command)
        {
            // The -c override applies to this call only and lets git accept repository folders
            // owned by another user.
            command = "-c safe.directory=* " + command;
            LogDebug("Git command: " + command);

            // The repository folder is the working directory, which is how commands such as config
            // and add reach it.
            return m_processStarter.StartAndReturnOutput(m_exePath, RepositoryPath, command);
        }

        private void LogDebug(string message)
        {
            if (m_logger == null)
                return;

            if (m_logger.IsDebugEnabled())
                m_logger.Debug(message);
        }

        private readonly string m_exePath;
        private readonly IProcessStarter m_processStarter;
        private readonly LoggerInterface m_logger;
    }
}
