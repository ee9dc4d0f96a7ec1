/*
 * Disposes a non-null object, then returns null to clear the caller's reference.
 */
using System;

namespace Quarelix.Core.Utils
{
    public static class IDisposableEx
    {
        public static T Dispose<T>(this IDisposable item) where T: class
        {
            if (item != null) item.Dispose();
            return default(T);
        }
    }
}
