using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TerCldapi.Utils
{
    /// <summary>
    /// Runs an action when disposed, so a using block undoes its setup on every exit path.
    /// </summary>
    public sealed class ScopeGuard : IDisposable
    {
        private Action _onExit;

        public ScopeGuard(Action onExit)
        {
            _onExit = onExit;
        }

        public void Dispose()
        {
            var onExit = _onExit;
            _onExit = null;
            onExit?.Invoke();
        }
    }

    /// <summary>
    /// A list that disposes its items, last added first, when it is disposed.
    /// </summary>
    public sealed class DisposableList<T> : List<T>, IDisposable where T : IDisposable
    {
        public void Dispose()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                this[i]?.Dispose();
            }
            Clear();
        }
    }

    /// <summary>
    /// Steps of (do, undo). Commit runs the steps in order; when one throws, the undo of each step
    /// already done runs, last first, and the exception goes on to the caller.
    /// </summary>
    public class Transaction
    {
        private readonly List<(Action, Action)> _steps;

        public Transaction(List<(Action, Action)> steps)
        {
            _steps = steps;
        }

        public void Commit()
        {
            int done = 0;
            try
            {
                for (; done < _steps.Count; done++)
                {
                    _steps[done].Item1();
                }
            }
            catch
            {
                for (int i = done - 1; i >= 0; i--)
                {
                    try
                    {
                        _steps[i].Item2();
                    }
                    catch (Exception e)
                    {
                        ValroLor.Logger.Error("Transaction rollback failed", e);
                    }
                }
                throw;
            }
        }
    }

    /// <summary>
    /// Windows style wildcards (* and ?), compared without regard to case.
    /// </summary>
    public static class FileFilterHelper
    {
        /// <summary>
        /// True when the file name of the path matches one of the filters. A null or empty list is
        /// no filter: every name passes (as the download filters use it).
        /// </summary>
        public static bool FileNameWildCardMatch(string filePath, List<string> wildCardFilter)
        {
            if (wildCardFilter == null || wildCardFilter.Count == 0)
            {
                return true;
            }
            string name = Path.GetFileName(filePath);
            return wildCardFilter.Any(filter => IsMatch(name, filter));
        }

        /// <summary>
        /// True when one of the folder names along the path matches one of the filters. Only the
        /// ignore filters use it: a null or empty list ignores no folder.
        /// </summary>
        public static bool FolderWildCardMatch(string folderPath, List<string> wildCardFilter)
        {
            if (wildCardFilter == null || wildCardFilter.Count == 0)
            {
                return false;
            }
            var folders = (folderPath ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return folders.Any(folder => wildCardFilter.Any(filter => IsMatch(folder, filter)));
        }

        private static bool IsMatch(string name, string wildCard)
        {
            string pattern = "^" + Regex.Escape(wildCard).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase);
        }
    }

    /// <summary>
    /// Marks a method whose result may be null, so callers check it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class MarkForNullCheckAttribute : Attribute
    {
    }

    public static class Extensions
    {
        /// <summary>
        /// True when both paths name the same file: their full paths are equal without regard to
        /// case.
        /// </summary>
        public static bool Equivalent(this string path, string otherPath)
        {
            return string.Equals(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar),
                Path.GetFullPath(otherPath).TrimEnd(Path.DirectorySeparatorChar), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// True when the path is the folder itself or lies below it.
        /// </summary>
        public static bool IsInSubdirectoryOf(this string path, string folder)
        {
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            return string.Equals(full, root, StringComparison.CurrentCultureIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// The items in consecutive lists of at most size items.
        /// </summary>
        public static IEnumerable<List<T>> ChunkBy<T>(this IEnumerable<T> source, int size)
        {
            var chunk = new List<T>(size);
            foreach (var item in source)
            {
                chunk.Add(item);
                if (chunk.Count == size)
                {
                    yield return chunk;
                    chunk = new List<T>(size);
                }
            }
            if (chunk.Count > 0)
            {
                yield return chunk;
            }
        }

        /// <summary>
        /// Sets the value of a key that is there; adds nothing.
        /// </summary>
        public static bool TryUpdateIfExists<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            while (dictionary.TryGetValue(key, out TValue current))
            {
                if (dictionary.TryUpdate(key, value, current))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lets foreach take a pair apart: foreach ((var key, var value) in dictionary). net48's
        /// KeyValuePair has no Deconstruct.
        /// </summary>
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
