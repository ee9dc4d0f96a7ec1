/*
 * Provides static helpers for the update downloaders: converting bytes to megabytes and naming the
 * temp folder that holds a downloaded setup.
 */
namespace Updater
{
    using System;
    using System.IO;

    internal static class Helpers
    {
        internal static long ToMegaByte(long bytes)
        {
            // Integer division drops the remainder; 5,000,000 bytes gives 4.
            return bytes / 1024 / 1024;
        }

        internal static string GetTempDownloadDir(UpdateQueryInfo updateQueryInfo)
        {
            // The file-server folder is named after the setup file and the major version;
            // otherwise the page name, channel, language and major version make up the name.
            if(updateQueryInfo.Environment == Environment.InternalFileServer) {
                return Path.Combine(Path.GetTempPath(), "WELDAVIKCadSetups", $"{Path.GetFileNameWithoutExtension(updateQueryInfo.RemoteSetupFilePath)} _{updateQueryInfo.Version.Major}");
            } else {
                return Path.Combine(Path.GetTempPath(), "WELDAVIKCadSetups", $"{updateQueryInfo.ProductNameHtml.Replace(".html", "")}_{updateQueryInfo.Channel}_{updateQueryInfo.Language}_{updateQueryInfo.Version.Major}");
            }
        }
    }
}
