/*
 * Represents an ordered set of values as one key for hash-based lookups, comparing and hashing the
 * values position by position. The constructors copy the values from an array, list, other
 * enumerable or argument list, so later changes to the source do not alter the key. An optional
 * StringComparer makes string values compare and hash under its rules, while other values use
 * their own Equals and GetHashCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Quarelix.Core.Utils
{
    public class MultiKey
    {
        /// <summary>
        /// Values in their given order; no shown member changes them after construction.
        /// </summary>
        private IList<object> keyValues;

        /// <summary>
        /// Set only by the comparer constructor; when null, Equals and GetHashCode use each value's
        /// default equality.
        /// </summary>
        public StringComparer Comparer { get; private set; }

        public MultiKey(IEnumerable e)
        {
            if (e is Array)
            {
                Array list = (Array)e;
                keyValues = new object[list.Length];
                // Copies back to front, but index i still maps to index i, so the order is kept.
                for (int i = keyValues.Count - 1; i >= 0; i--)
                {
                    keyValues[i] = list.GetValue(i);
                }
            }
            else if (e is IList)
            {
                IList list = (IList)e;
                keyValues = new object[list.Count];
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    keyValues[i] = list[i];
                }
            }
            else
            {
                // The size is unknown here, so a growing list is used instead of an array.
                keyValues = new List<object>();
                IEnumerator e2 = e.GetEnumerator();
                while (e2.MoveNext())
                {
                    keyValues.Add(e2.Current);
                }
            }
        }

        /// <summary>
        /// Needs at least two values; for example MultiKey("a", 1, x) stores ["a", 1, x].
        /// </summary>
        public MultiKey(object key1, object key2, params object[] keys)
        {
            keyValues = new object[2 + keys.Length];
            keyValues[0] = key1;
            keyValues[1] = key2;
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                keyValues[i + 2] = keys[i];
            }
        }

        /// <summary>
        /// Unlike the other constructors, this one accepts any number of values, including none.
        /// </summary>
        public MultiKey(StringComparer comparer, params object[] keys)
        {
            this.Comparer = comparer;
            keyValues = new object[keys.Length];
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                keyValues[i] = keys[i];
            }
        }

        public object[] Keys
        {
            get
            {
                // Returns a new array, so callers cannot change the stored values.
                return keyValues.ToArray<object>();
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is MultiKey)) return false;

            MultiKey other = (MultiKey)obj;
            if (other.keyValues.Count != this.keyValues.Count) return false;

            // Only this instance's comparer is used, not the other key's.
            StringComparer comparer = Comparer;
            if (comparer != null)
            {
                for (int i = 0; i < other.keyValues.Count; i++)
                {
                    object e1 = other.keyValues[i];
                    object e2 = this.keyValues[i];
                    // A null matches only another null at the same position.
                    if (e1 == null) {
                        if (e2 != null) return false;
                    }
                    else if (e1 is string && e2 is string)
                    {
                        if (comparer.Compare((string)e1, (string)e2) != 0) return false;
                    }
                    else if (!e1.Equals(e2))
                    {
                        return false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < other.keyValues.Count; i++)
                {
                    object e1 = other.keyValues[i];
                    object e2 = this.keyValues[i];
                    if (e1 == null)
                    {
                        if (e2 != null) return false;
                    }
                    else if (!e1.Equals(e2))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the values as h = h * 29 + hash; element hashes 3 and 5 give (17 * 29 + 3)
            // * 29 + 5 = 14389. Nulls are skipped, and overflow wraps unless the build uses
            // checked arithmetic.
            int h = 17;

            StringComparer comparer = Comparer;
            if (comparer != null)
            {
                foreach (object e in keyValues)
                {
                    if (e != null)
                    {
                        int h2;
                        if (e is string) {
                            // Hashes strings through the comparer so keys that the comparer treats
                            // as equal also get equal hashes.
                            h2 = comparer.GetHashCode((string)e);
                        } else {
                            h2 = e.GetHashCode();
                        }
                        h = (h * 29) + h2;
                    }
                }
            }
            else
            {
                foreach (object e in keyValues)
                {
                    if (e != null) h = (h * 29) + e.GetHashCode();
                }
            }

            return h;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (object e in keyValues)
            {
                if (sb.Length > 0) sb.Append(", ");
                // Shows DateTime values as dates only, dropping the time.
                if (e is DateTime) {
                    sb.Append(((DateTime)e).ToString("yyyy-MM-dd"));
                }
                else
                {
                    // A null value appends nothing.
                    sb.Append(e);
                }
            }
            return sb.ToString();
        }
    }
}
