/*
 * Downloads the raw image bytes of one viewpoint's snapshot. The URI factory builds the endpoint,
 * and the request client performs a GET authorized by the token held in the process-wide token
 * singleton.
 */
using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;

namespace weldavik.format.external.bcf.protocol.rest.Adapter
{
    public class SnapshotAdapter : ISnapshotAdapter
    {
        private readonly ISnapshotAdapterUriFactory uriFactory;
        private readonly IRequestClient requestClient;

        public SnapshotAdapter(ISnapshotAdapterUriFactory uriFactory, IRequestClient requestClient)
        {
            this.uriFactory = uriFactory;
            this.requestClient = requestClient;
        }

        public byte[] GetSnapshot(string serverURL, string bcfVersion, string projectId, string topicId, string viewpointId)
        {
            Uri uri = uriFactory.CreateGetSnapshotUri(serverURL, bcfVersion, projectId, topicId, viewpointId);
            // The token must already be stored in the singleton, because its scheme and access
            // token are read without checks.
            var token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
            return requestClient.CallRequestGetBytes(uri, token.Scheme, token.AccessToken);
        }
    }
}
