using System;

namespace ClrLib.Util
{
    public static class MemoryUtils
    {
        /// <summary>
        /// Each unit is 1024 times the one before.
        /// </summary>
        public enum Unit
        {
            Bytes,
            kBytes,
            MBytes,
            GBytes
        }

        /// <summary>
        /// Bytes as a number of the unit with two decimals, e.g. 1572864 in MBytes gives "1.50"
        /// (separators of the current culture); callers write the unit after it.
        /// </summary>
        public static string Convert(long bytes, Unit unit)
        {
            double value = bytes / Math.Pow(1024, (int)unit);
            return value.ToString("N2");
        }
    }
}
