/*
 * Implements the same downloader contract over HTTP. The check builds a query URL from a
 * rule-service base name, the product page name and query parameters, parses the JSON reply into
 * UpdateInfo, fills size, version and download link into UpdateQueryInfo, and builds an in-memory
 * ProductVersionFile. The download streams the setup file from that link into the temp directory
 * with a 1 MB buffer and throttled progress, then writes the stored ProductVersionFile as JSON
 * next to it. DownloadFileAsync therefore depends on a prior check for RemoteSetupFilePath,
 * SizeInMB and the version file.
 */
using weldavik.bridge;
using weldavik.core.log;
using System;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Text.Json;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.IO;


namespace Updater
{
    public class WebUpdateDownloader : IUpdateDownloader
    {
        /// <summary>
        /// One HttpClient is shared by all instances and reused for both the query and the
        /// download. Its default timeout surfaces as TaskCanceledException.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();
        private readonly ILogger _logger;
        private readonly IUpdateViewsUpdater _updateViewsUpdater;
        private ProductVersionFile m_productVersionFile;

        public WebUpdateDownloader(ILogger logger, IUpdateViewsUpdater updateViewsUpdater)
        {
            _logger = logger;
            _updateViewsUpdater = updateViewsUpdater ?? throw new ArgumentNullException(nameof(updateViewsUpdater));
        }
        
        public async Task<UpdateQueryInfo> CheckForUpdateAsynch(UpdateQueryInfo updateQueryInfo)
        {
            try
            {
                var rulesWebNoSlash = RuleService.getNameFromRuleServiceNoReplaceDefaultEnvironment(RuleServiceName.RuleServiceUpdaterWeb);
                string updateQueryUri = rulesWebNoSlash + "/" + updateQueryInfo.ProductNameHtml;
                updateQueryUri += $"?version={updateQueryInfo.Version}";
                updateQueryUri += $"&lang={updateQueryInfo.Language}";
                if (!string.IsNullOrEmpty(updateQueryInfo.Install))
                {
                    updateQueryUri += $"&install={updateQueryInfo.Install}";
                }
                updateQueryUri += $"&channel={updateQueryInfo.Channel}";
                _logger?.Info("Checking for update with " + updateQueryUri);
                var response = await _httpClient.GetAsync(updateQueryUri);
                // A non-success status throws HttpRequestException. The handler below logs it and
                // returns with a null Version, so an unreachable server looks like "no update",
                // while JSON and other errors propagate to the caller.
                response.EnsureSuccessStatusCode();
 
                var jsonResponse = await response.Content.ReadAsStringAsync();

                // Matching is case-sensitive, which is why the UpdateInfo property names mirror
                // the server's lowercase keys. A reply of "null" gives null and takes the else
                // branch.
                var updateInfo = JsonSerializer.Deserialize<UpdateInfo>(jsonResponse);

                if (updateInfo != null)
                {
                    updateQueryInfo.SizeInMB = updateInfo.dl_size;
                    // An empty or missing full_version gives a null Version.
                    updateQueryInfo.Version = string.IsNullOrEmpty(updateInfo.full_version) ? null : new Version(updateInfo.full_version);
                    updateQueryInfo.RemoteSetupFilePath = updateInfo.dl_link;
                    _updateViewsUpdater.UpdateDownloadURI(updateInfo.dl_link);
                    // The version info is built from the reply's components. ProductName drops
                    // ".html" from the page name, e.g. "product.html" becomes "product", and
                    // LastCommits holds last_changed followed by comment.
                    m_productVersionFile = new ProductVersionFile(new ProductVersionInfo
                    {
                        ProductVersion = $"{updateInfo.major}.{updateInfo.minor}.{updateInfo.hotfix}",
                        Version = new int[] { updateInfo.major, updateInfo.minor, updateInfo.hotfix, updateInfo.build },
                        ProductName = updateQueryInfo.ProductNameHtml.Replace(".html", ""),
                        LastCommits = new string[] { updateInfo.last_changed, updateInfo.comment }
                    }, _logger);
                }
                else
                {
                    _logger?.Error("Failed to parse jsonResponse from the server:\n" + jsonResponse);
                }
            }
            catch (HttpRequestException e)
            {
                _logger?.Error("HTTP request error: " + e.Message);
                // Only Version is cleared; any fields already set from a previous reply stay as
                // they were.
                updateQueryInfo.Version = null;
            }
            catch (JsonException e)
            {
                _logger?.Error("JSON deserialization error: " + e.Message);
                throw;
            }
            catch (TaskCanceledException e)
            {
                _logger?.Error("Task canceled: " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                _logger?.Error("Unexpected error: " + e.Message);
                throw;
            }
            return updateQueryInfo;
        }

        public ProductVersionFile GetProductVersionFile()
        {
            return m_productVersionFile;
        }

        public string GetTempUpdateVersionInfoFilePath(UpdateQueryInfo updateQueryInfo)
        {
            return Path.Combine(Helpers.GetTempDownloadDir(updateQueryInfo), GenerateProductVersionFileName(Path.GetFileName(updateQueryInfo.RemoteSetupFilePath)));
        }

        public string GetTempUpdateSetupFilePath(UpdateQueryInfo updateQueryInfo)
        {
            return Path.Combine(Helpers.GetTempDownloadDir(updateQueryInfo), Path.GetFileName(updateQueryInfo.RemoteSetupFilePath));
        }


        public async Task<bool> DownloadFileAsync(UpdateQueryInfo updateQueryInfo, IProgress<int> progress, System.Threading.CancellationToken cancellationToken)
        {
            const int bufferSize = 1024 * 1024; // 1 MB buffer size
            byte[] buffer = new byte[bufferSize];
            long totalBytesCopied = 0L;
            long downloadStartTimeTicks = DateTime.Now.Ticks;

            string tempDownloadDir = Helpers.GetTempDownloadDir(updateQueryInfo);
            string tempDownloadVersionFile = GetTempUpdateVersionInfoFilePath(updateQueryInfo);
            string tempDownloadSetupFile = GetTempUpdateSetupFilePath(updateQueryInfo);
            try
            {
                File.Delete(tempDownloadSetupFile);
                File.Delete(tempDownloadVersionFile);
            }
            catch (Exception)
            {
                //Not crucial 
            }

            try
            {
                _logger?.Info($"Start File download from {updateQueryInfo.RemoteSetupFilePath} to {tempDownloadSetupFile}");
                Directory.CreateDirectory(tempDownloadDir);
                // ResponseHeadersRead makes GetAsync return once the headers arrive, so the body
                // is streamed to disk in chunks and not buffered in memory first.
                using (var response = await _httpClient.GetAsync(updateQueryInfo.RemoteSetupFilePath, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                {
                    response.EnsureSuccessStatusCode();

                    // The destination stream is opened for asynchronous I/O (last argument true)
                    // to match the awaited WriteAsync calls.
                    using (var contentStream = await response.Content.ReadAsStreamAsync())
                    using (var fileStream = new FileStream(tempDownloadSetupFile, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize, true))
                    {
                        int bytesRead;
                        long displayUpdateTime = DateTime.Now.Ticks;

                        // ReadAsync receives the token and can itself throw
                        // OperationCanceledException. The explicit check below also catches a
                        // cancellation requested between reads.
                        while ((bytesRead = await contentStream.ReadAsync(buffer, 0, bufferSize, cancellationToken)) > 0)
                        {
                            // Check for cancellation
                            if (cancellationToken.IsCancellationRequested)
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                            }

                            await fileStream.WriteAsync(buffer, 0, bytesRead, cancellationToken);
                            totalBytesCopied += bytesRead;
                            // Same formula as the file-system downloader: SizeInMB comes from
                            // dl_size, e.g. 40 MB of 160 gives 25.
                            int progressPercentage = (int)(((double)Helpers.ToMegaByte(totalBytesCopied) / updateQueryInfo.SizeInMB) * 100);
                            if ((DateTime.Now.Ticks - displayUpdateTime) >= TimeSpan.TicksPerSecond)
                            {
                                displayUpdateTime = DateTime.Now.Ticks;
                                int DownloadedMB = (int)(Helpers.ToMegaByte(totalBytesCopied));
                                int SecondsElapsed = (int)((DateTime.Now.Ticks - downloadStartTimeTicks) / TimeSpan.TicksPerSecond);
                                // The conditional makes this a floating-point division, truncated
                                // afterwards; e.g. 90 MB after 6 s gives 15 MB/s.
                                int DownloadSpeedMBperSecond = (int)(DownloadedMB / ((SecondsElapsed > 0) ? SecondsElapsed : 0.001));
                                int DownloadTimeRemaining = (int)((updateQueryInfo.SizeInMB - (int)Helpers.ToMegaByte(totalBytesCopied)) / ((DownloadSpeedMBperSecond > 0) ? DownloadSpeedMBperSecond : 0.001));
                                if (_updateViewsUpdater != null)
                                {
                                    _updateViewsUpdater.UpdateDownloadedMB(DownloadedMB);
                                    _updateViewsUpdater.UpdateDownloadSpeedMBperSecond(DownloadSpeedMBperSecond);
                                    _updateViewsUpdater.UpdateDownloadTimeRemaining(DownloadTimeRemaining);
                                }
                                progress.Report(progressPercentage);
                            }
                        }
                    }
                }

                try
                {
                    // The ?. means that if the check built no ProductVersionFile, no JSON is
                    // written and the method still returns true with only the setup file in the
                    // temp directory.
                    m_productVersionFile?.SaveToFile(tempDownloadVersionFile);
                }
                catch (Exception e)
                {
                    _logger?.Error($"Error saving ProductVersion file to \"{tempDownloadVersionFile}\": {e.Message}");
                    return false;
                }
                return true;
            }
            catch (OperationCanceledException)
            {
                // Also reached for any other OperationCanceledException during the download,
                // including a TaskCanceledException from HttpClient.
                _logger?.Warn("File download operation was cancelled by user.");
                return false;
            }
            catch (Exception e)
            {
                _logger?.Error($"Error downloading file from \"{updateQueryInfo.RemoteSetupFilePath}\" to \"{tempDownloadSetupFile}\": {e.Message}");
                return false;
            }
        }

        private static string GenerateProductVersionFileName(string setupExeFileName)
        {
            // Appends ".json" to the whole file name, so "Setup.exe" becomes "Setup.exe.json".
            return $"{setupExeFileName}.json";
        }

        /// <summary>
        /// Shape of the update server's JSON reply; the lowercase property names are the JSON keys.
        /// </summary>
        public class UpdateInfo
        {
            public int build { get; set; }
            public string channel { get; set; }
            public string comment { get; set; }
            public string dl_link { get; set; }
            /// <summary>
            /// Copied into SizeInMB and later used as the divisor for the download percentage.
            /// </summary>
            public int dl_size { get; set; }
            public string filename { get; set; }
            public string full_version { get; set; }
            public int hotfix { get; set; }
            public int id { get; set; }
            public string install { get; set; }
            public string lang { get; set; }
            public string last_changed { get; set; }
            public int major { get; set; }
            public int minor { get; set; }
            public string release_time { get; set; }
        }
    }
}
