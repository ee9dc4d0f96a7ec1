namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// Connection and OAuth 2.0 client data for one server.
    /// </summary>
    public class ServerSettingsDTO : AbstractBcfDTO
    {
        public ServerSettingsDTO(string bcfVersion)
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The base url of the server which also might contain an optional context path (e.g. https://myserver.cloudapp.net:443/BIMcloud)</para>
        /// </summary>
        public string ServerURL { get; set; }

        /// <summary>
        /// <para>Required: No, but either one of "bcfUrl" or "bcfWebSocketUrl" must be provided</para>
        /// <para>The base url of the BCF api (e.g. https://myserver.cloudapp.net:443/BIMcloud/api/bcf)</para>
        /// </summary>
        public string BcfURL { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The client id as it is registered in the server.</para>
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The client secret as it is registered in the server.</para>
        /// </summary>
        public string ClientSecret { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The session id as it is registered in the server.</para>
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The scope as as specified for the OAuth 2.0 authentication.</para>
        /// </summary>
        public string Scope { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The OAuth 2.0 redirect uri as it is registered in the server.</para>
        /// </summary>
        public string OAuth2CodeUrl { get; set; }
    }
}
