// Stand-in for the cloud data server: its blob storage is Azurite (the Azure Storage emulator from
// the npm registry) at --blob-endpoint (default http://127.0.0.1:10000/devstoreaccount1). Clients
// read and write blobs themselves through the SAS URLs handed out here; the server reads and
// writes them when it patches files.
using Azure.Storage;
using Azure.Storage.Blobs;
using Azure.Storage.Sas;

namespace CloudServer
{
    public class BlobStore
    {
        // Azurite's published development account (its well-known key, not a secret).
        const string Account = "devstoreaccount1";
        const string Key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";

        private readonly BlobContainerClient _container;

        public BlobStore(string endpoint)
        {
            var service = new BlobServiceClient(new Uri(endpoint), new StorageSharedKeyCredential(Account, Key));
            _container = service.GetBlobContainerClient("terrainsync");
        }

        /// <summary>
        /// A new blob id and the URL a client writes it through.
        /// </summary>
        public (string id, string url) NewBlob()
        {
            string id = Guid.NewGuid().ToString();
            _container.CreateIfNotExists();
            return (id, Url(id, BlobSasPermissions.Read | BlobSasPermissions.Write | BlobSasPermissions.Create));
        }

        public string ReadUrl(string id)
        {
            return id == null ? null : Url(id, BlobSasPermissions.Read);
        }

        public byte[] Read(string id)
        {
            return _container.GetBlobClient(id).DownloadContent().Value.Content.ToArray();
        }

        public bool Exists(string id)
        {
            return id != null && _container.GetBlobClient(id).Exists().Value;
        }

        /// <summary>
        /// Stores the bytes as a new blob and gives its id.
        /// </summary>
        public string Write(byte[] data)
        {
            string id = Guid.NewGuid().ToString();
            _container.CreateIfNotExists();
            _container.GetBlobClient(id).Upload(BinaryData.FromBytes(data));
            return id;
        }

        private string Url(string id, BlobSasPermissions permissions)
        {
            return _container.GetBlobClient(id).GenerateSasUri(permissions, DateTimeOffset.UtcNow.AddDays(1)).ToString();
        }
    }
}
