/*
 * Read-only record of one commit: its id, author, time and optional message. GitLogTranslator
 * creates it from parsed git log text, and GitWrapper returns it.
 */
using System;
using ClrLib.GIT.Intf;

namespace ClrLib.GIT.Impl
{
    public class GitCommit : IGitCommit
    {
        public GitCommit(string id, string author, DateTime time, string comment = null)
        {
            Id      = id;
            Author  = author;
            Time    = time;
            Comment = comment;
        }

        public string   Id      { get; private set; }
        public string   Author  { get; private set; }
        public string   Comment { get; private set; }
        public DateTime Time    { get; private set; }
    }
}
