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

        private static readonly string[] s_unitNames = { "B", "KB", "MB", "GB" };

        /// <summary>
        /// Bytes as a number of the unit with two decimals and the unit's name, e.g. 1572864 in
        /// MBytes gives "1.50 MB" (decimal separator of the current culture).
        /// </summary>
        public static string Convert(long bytes, Unit unit)
        {
            double value = bytes / Math.Pow(1024, (int)unit);
            return value.ToString("N2") + " " + s_unitNames[(int)unit];
        }
    }
}
