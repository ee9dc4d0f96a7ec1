using System.Diagnostics;
using System.IO;
using Microsoft.Azure.Storage.DataMovement;

namespace TerCldapi.FilesystemUtilities
{
    /// <summary>
    /// Progress of one file transfer, updated from the transfer's status reports.
    /// </summary>
    public class FileProgress
    {
        private readonly Stopwatch _watch = Stopwatch.StartNew();

        /// <summary>
        /// Percent done, 0 - 100.
        /// </summary>
        public int Progress { get; private set; }

        /// <summary>
        /// Bytes per second since the transfer started; -1 until the first report.
        /// </summary>
        public long Speed { get; private set; } = -1;

        public void UpdateProgress(TransferStatus status, Stream stream)
        {
            long total = stream.Length;
            Progress = total > 0 ? (int)(status.BytesTransferred * 100 / total) : 100;
            double seconds = _watch.Elapsed.TotalSeconds;
            Speed = seconds > 0 ? (long)(status.BytesTransferred / seconds) : -1;
        }
    }
}
