using System;

namespace ClrLib.ExtensionMethods
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Calculates the month difference.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public static int MonthDifference(this DateTime start, DateTime end)
        {
            // Days and times are ignored. From month 11 of year Y to month 1 of Y+1 gives
            // (12(Y+1)+1) - (12Y+11) = 2; an earlier end gives a negative result.
            return (((end.Year * 12) + end.Month) - ((start.Year * 12) + start.Month));
        }
    }
}
