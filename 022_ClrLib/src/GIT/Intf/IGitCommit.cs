/*
 * Read-only record of one commit, as IGitWrapper returns it.
 */
using System;

namespace ClrLib.GIT.Intf
{
    public interface IGitCommit
    {
        string Id { get; }
        string Author { get; }
        string Comment { get; }
        DateTime Time { get; }
    }
}
