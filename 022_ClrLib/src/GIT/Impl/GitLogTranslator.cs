using System;
using System.Collections.Generic;
using ClrLib.GIT.Intf;

namespace ClrLib.GIT.Impl
{
    public static class GitLogTranslator
    {
        public static IList<IGitCommit> TranslateLog(string log)
        {
            var list = new List<IGitCommit>();
            // Each chunk starts with a commit hash. Empty input yields an empty list.
            var splitByCommit = log.Split(new [] { "commit " }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var currentCommit in splitByCommit)
            {
                list.Add(TranslateSingleLogToRevision(currentCommit));
            }

            return list;
        }

        public static IGitCommit TranslateSingleLogToRevision(string singleLog)
        {
            var splitByLine = singleLog.Trim().Split(new [] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            
            // 7 is the length of "commit ", which is still present when the text comes straight
            // from git log rather than through TranslateLog.
            int baseIndex = splitByLine[0].StartsWith("commit ") ? 7 : 0;

            var id      = splitByLine[0].Substring(baseIndex);
            var author  = splitByLine[1].Substring("Author: ".Length).Trim();
            var time    = DateTime.Parse(splitByLine[2].Substring("Date: ".Length).Trim());
            
            string comment = null;
            if (splitByLine.Length > 3)
            {
                comment = splitByLine[3].Trim();
            }
            
            return new GitCommit(id, author, time, comment);
        }
    }
}
