/*
 * Returns the current UTC time as milliseconds since the Unix epoch, with fractions truncated.
 */
using System;

namespace ClrLib
{
    public static class WeldavikTime
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static long CurrentTimeMillis()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }
    }
}
