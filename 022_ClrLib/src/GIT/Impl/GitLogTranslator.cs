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
            // Each chunk holds one commit; only the first keeps its "commit " prefix. Git indents
            // message lines, so "commit " inside a message does not split. Empty input yields an empty list.
            var splitByCommit = log.Split(new [] { "\ncommit " }, StringSplitOptions.RemoveEmptyEntries);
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
            // from git log and on the first chunk from TranslateLog.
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
