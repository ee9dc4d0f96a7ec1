/*
 * Moves a whole stream to or from one block blob addressed by its SAS URL, using the Azure Storage
 * Data Movement transfer manager, with an optional handler receiving transfer progress.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.DataMovement;

namespace Gardalor.Contractor.Gemini.Models.Api.Client.Utils
{
    public class Blob
    {
        public string SasUrl { get; }

        public Blob(string sasUrl)
        {
            SasUrl = sasUrl;
        }

        public async Task UploadAsync(Stream sourceStream, IProgress<TransferStatus> progressHandler = null)
        {
            // Each call builds a fresh blob reference from the stored URL, and new Uri throws if
            // SasUrl is null or malformed.
            var blob = new CloudBlockBlob(new Uri(SasUrl));
            var context = new SingleTransferContext
            {
                ProgressHandler = progressHandler,
            };
            await TransferManager.UploadAsync(sourceStream, blob, null, context).ConfigureAwait(false);
        }

        public async Task DownloadAsync(Stream destStream, IProgress<TransferStatus> progressHandler = null)
        {
            var blob = new CloudBlockBlob(new Uri(SasUrl));
            var context = new SingleTransferContext
            {
                ProgressHandler = progressHandler,
            };
            // Download mirrors upload with the blob and the stream swapped.
            await TransferManager.DownloadAsync(blob, destStream, null, context).ConfigureAwait(false);
        }
    }
}
