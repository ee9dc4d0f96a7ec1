using System;

namespace TerProAdmModule.Logger
{
    /// <summary>
    /// Writes the module's request failures to the ValroLor log, named by the calling method.
    /// </summary>
    public static class ApiLogger
    {
        public static void LogFailure(string caller, string method, Uri uri, int responsecode, Exception exception)
        {
            ValroLor.Logger.Error($"{caller}: {method} {uri} -> {responsecode}", exception);
        }
    }
}
