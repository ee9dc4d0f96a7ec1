/*
 * Tests for a substring using a chosen comparison; the result is true when value occurs anywhere
 * in target.
 */
using System;

namespace ClrLib.ExtensionMethods
{
    public static class ListExtensions
    {
        public static bool Contains(this string target, string value, StringComparison comparison)
        {
            return target.IndexOf(value, comparison) >= 0;
        }
    }
}
