/*
 * Provides string helpers for parsing dates, matching wildcards and limiting length.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ClrLib.Interfaces;

namespace ClrLib.ExtensionMethods
{
    public static class StringExtensions
    {
        public static DateTime ToDateTime(this string sDateTime)
        {
            DateTime dt = DateTime.MinValue;
            try
            {
                // The nb-NO culture is tried first and en-US second. If both fail, the
                // FormatException from the second parse reaches the caller.
                dt = DateTime.Parse(sDateTime, new CultureInfo("nb-NO"));
            }
            catch
            {
                dt = DateTime.Parse(sDateTime, new CultureInfo("en-US"));
            }
            return dt;
        }

        public static bool Like(this string str, string wildcard)
        {
            // An escaped * becomes .* and an escaped ? becomes ., and the pattern is anchored at
            // both ends and ignores case. So "*.TXT" matches "a.txt" but not "a.txt.bak".
            return new Regex(
                "^" + Regex.Escape(wildcard).
                          Replace("\\*", ".*").
                          Replace("\\?", ".") + "$",
                             RegexOptions.Singleline | RegexOptions.IgnoreCase).IsMatch(str);
        }

        public static string Truncate(this string value, int maxLength)
        {
            // Null and empty strings come back unchanged. Example: "abcdef" with 3 gives "abc".
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
