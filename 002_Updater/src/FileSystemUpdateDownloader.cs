/*
 * Treats RemoteSetupFilePath as a file-system path. Checking for an update reads the setup file's
 * size and looks for a sibling "<setup path>.json" version file; downloading copies the setup file
 * into a temp directory in 1 MB chunks and then copies that JSON file next to it.
 * CheckForUpdateAsynch keeps the parsed ProductVersionFile in a field, and GetProductVersionFile
 * returns it, so the getter gives null until a check has found the JSON file. DownloadFileAsync
 * uses the SizeInMB set by the check to compute its percentage, and it reports progress, speed and
 * remaining time roughly once per second.
 */
using weldavik.core.log;
using System;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Updater
{
    internal class FileSystemUpdateDownloader : IUpdateDownloader
    {
        private readonly ILogger _logger;
        private readonly IUpdateViewsUpdater _updateViewsUpdater;
        /// <summary>
        /// Reset to null at the start of each check, before the JSON file is looked up, so a check
        /// that finds no JSON file does not leave the previous result visible through
        /// GetProductVersionFile.
        /// </summary>
        private ProductVersionFile m_productVersionFile;

        public FileSystemUpdateDownloader(ILogger logger, IUpdateViewsUpdater updateViewsUpdater)
        {
            _logger = logger;
            // The logger may be null because every use goes through ?., but the views updater is
            // required.
            _updateViewsUpdater = updateViewsUpdater ?? throw new ArgumentNullException(nameof(updateViewsUpdater));
        }

        public async Task<UpdateQueryInfo> CheckForUpdateAsynch(UpdateQueryInfo updateQueryInfo)
        {
            // The work runs on the thread pool because FileInfo and the JSON read are synchronous
            // file-system calls.
            return await Task.Run(() =>
            {
                try
                {
                    // Reading Length throws if the setup file is missing or unreachable. The error
                    // is logged and rethrown so the returned task faults, whereas a missing JSON
                    // file below is only logged.
                    var fileInfo = new FileInfo(updateQueryInfo.RemoteSetupFilePath);
                    var lenght = fileInfo.Length;
                    // The int cast truncates any fraction returned by ToMegaByte, so the size
                    // stays a whole number of MB.
                    updateQueryInfo.SizeInMB = (int)Helpers.ToMegaByte(lenght);
                }
                catch (Exception e)
                {
                    _logger?.Error($"Error getting file size of {updateQueryInfo.RemoteSetupFilePath}: {e.Message}");
                    throw e;
                }
                // Cleared first so that, if no JSON file is found, the caller gets a null Version
                // and not the value it passed in.
                updateQueryInfo.Version = null;
                m_productVersionFile = null;

                string productVersionFileName = GenerateProductVersionFileName(updateQueryInfo.RemoteSetupFilePath);
                if (File.Exists(productVersionFileName))
                {
                    m_productVersionFile = new ProductVersionFile(productVersionFileName, _logger);

                    // A null info here means the JSON file existed but could not be read or
                    // parsed, and the constructor has already logged a warning.
                    if (m_productVersionFile.m_ProductVersionInfo == null)
                    {
                        _logger?.Error($"Error reading ProductVersion from {productVersionFileName}");
                    }
                    updateQueryInfo.Version = new Version(m_productVersionFile.GetVersionString());
                    // The views get the setup path as the download URI only when version info was
                    // found.
                    _updateViewsUpdater.UpdateDownloadURI(updateQueryInfo.RemoteSetupFilePath);
                }
                else
                {
                    _logger?.Error($"Update Info file not found: {productVersionFileName}");
                }
                return updateQueryInfo;
            });
        }

        public ProductVersionFile GetProductVersionFile()
        {
            return m_productVersionFile;
        }

        public string GetTempUpdateVersionInfoFilePath(UpdateQueryInfo updateQueryInfo)
        {
            // The temp version file name is the setup file name with ".json" appended, e.g. a
            // remote "Setup.exe" gives "<temp dir>\Setup.exe.json".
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
 
            // Start time for the average speed, which is computed over the whole download and not
            // per interval.
            long downloadStartTimeTicks = DateTime.Now.Ticks;

            string tempDownloadDir = Helpers.GetTempDownloadDir(updateQueryInfo);
            string tempDownloadVersionFile = GetTempUpdateVersionInfoFilePath(updateQueryInfo);
            string tempDownloadSetupFile = GetTempUpdateSetupFilePath(updateQueryInfo);
            try
            {
                // Removes leftovers from an earlier attempt. File.Delete does not throw for a
                // missing file, and other failures such as a locked file are ignored here;
                // FileMode.Create below overwrites the setup file anyway.
                File.Delete(tempDownloadSetupFile);
                File.Delete(tempDownloadVersionFile);
            }
            catch (Exception)
            {
                //Not crucial 
            }
            try
            {
                // The inner try rethrows, so the outer handlers classify the failure: cancellation
                // is logged as a warning and any other error as an error, and both return false.
                try
                {
                    await Task.Run(() =>
                    {
                        _logger?.Info($"Start File download from {updateQueryInfo.RemoteSetupFilePath} to {tempDownloadSetupFile}");
                        // CreateDirectory does nothing if the directory already exists.
                        Directory.CreateDirectory(tempDownloadDir);
                        using (FileStream sourceStream = new FileStream(updateQueryInfo.RemoteSetupFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize, FileOptions.Asynchronous | FileOptions.SequentialScan))
                        {
                            using (FileStream destStream = new FileStream(tempDownloadSetupFile, FileMode.Create,FileAccess.Write,FileShare.None, bufferSize))
                            {
                                int bytesRead = 0;
                                long displayUpdateTime = DateTime.Now.Ticks;

                                // The loop ends when Read returns 0 at the end of the source file.
                                // Each chunk is at most bufferSize bytes.
                                while ((bytesRead = sourceStream.Read(buffer, 0, bufferSize)) > 0)
                                {
                                    // Check for cancellation
                                    if (cancellationToken.IsCancellationRequested)
                                    {
                                        // Cancellation is checked after each read and before the
                                        // write, so the chunk just read is discarded. The
                                        // exception leaves the task and is caught by the
                                        // OperationCanceledException handler, which returns false.
                                        cancellationToken.ThrowIfCancellationRequested();
                                    }
                                    destStream.Write(buffer, 0, bytesRead);
                                    totalBytesCopied += bytesRead;
                                    // Computed for every chunk but reported only inside the
                                    // throttled block below. For example, 75 MB copied of a 150 MB
                                    // file gives 75 / 150 * 100 = 50.
                                    int progressPercentage = (int)(((double)Helpers.ToMegaByte(totalBytesCopied) / updateQueryInfo.SizeInMB) * 100);
                                    // Throttle: a report happens only when at least one second
                                    // (TimeSpan.TicksPerSecond ticks) has passed since the last
                                    // one, so nothing is reported during the first second.
                                    if ((DateTime.Now.Ticks - displayUpdateTime) >= TimeSpan.TicksPerSecond)
                                    {
                                        displayUpdateTime = DateTime.Now.Ticks;
                                        int DownloadedMB = (int)(Helpers.ToMegaByte(totalBytesCopied));
                                        int SecondsElapsed = (int)((DateTime.Now.Ticks - downloadStartTimeTicks) / TimeSpan.TicksPerSecond);
                                        // The conditional yields a double, so the division is done
                                        // in floating point and then truncated. For example, 100
                                        // MB after 8 s gives 12.5, which becomes 12 MB/s; the
                                        // 0.001 fallback avoids dividing by zero when no whole
                                        // second has passed.
                                        int DownloadSpeedMBperSecond = (int)(DownloadedMB / ((SecondsElapsed > 0) ? SecondsElapsed : 0.001));
                                        // Remaining seconds are the MB left divided by the speed.
                                        // For example, (150 - 100) / 12 is about 4.17, which
                                        // becomes 4. When the speed is 0 (under 1 MB/s), the 0.001
                                        // divisor gives a large figure, e.g. 50 MB left gives
                                        // 50000.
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
                    }, cancellationToken);
                }
                catch (Exception e)
                {
                    throw e;
                }

                try
                {
                    // The JSON file is copied only after the setup file is complete. File.Copy
                    // without overwrite fails if the destination exists, which the earlier delete
                    // is meant to prevent. A failure here returns false but leaves the copied
                    // setup file in the temp directory.
                    File.Copy(GenerateProductVersionFileName(updateQueryInfo.RemoteSetupFilePath), tempDownloadVersionFile);
                }
                catch (Exception e)
                {
                    _logger?.Error($"Error copying ProductVersion file from \"{GenerateProductVersionFileName(updateQueryInfo.RemoteSetupFilePath)}\" to \"{tempDownloadVersionFile}\": {e.Message}");
                    return false;
                }
                // True only when both the setup file and its version JSON are in the temp
                // directory.
                return true;
            }
            catch (OperationCanceledException)
            {
                _logger?.Warn("File copy operation was cancelled by user.");
                return false;
            }
            catch (Exception e)
            {
                _logger?.Error($"Error copying file from \"{updateQueryInfo.RemoteSetupFilePath}\" to \"{tempDownloadSetupFile}\": {e.Message}");
                return false;
            }
        }

        private static string GenerateProductVersionFileName(string setupExeFileName)
        {
             // ".json" is appended to the whole name, extension included, so "Setup.exe" becomes
             // "Setup.exe.json". This works for both full paths and bare file names.
             return $"{setupExeFileName}.json";
        }
    }
}
