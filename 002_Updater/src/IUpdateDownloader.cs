/*
 * Declares the contract for checking whether an update exists, finding the product version file,
 * naming the temporary files for an update, and downloading the update with progress reporting and
 * cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Updater
{
    public interface IUpdateDownloader
    {
        Task<UpdateQueryInfo> CheckForUpdateAsynch(UpdateQueryInfo updateQueryInfo);

        ProductVersionFile GetProductVersionFile();

        string GetTempUpdateVersionInfoFilePath(UpdateQueryInfo updateQueryInfo);

        string GetTempUpdateSetupFilePath(UpdateQueryInfo updateQueryInfo);

        Task<bool> DownloadFileAsync(UpdateQueryInfo updateQueryInfo, IProgress<int> progress, CancellationToken cancellationToken);
    }
}
