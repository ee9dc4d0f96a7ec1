namespace weldavik.format.external.bcf.protocol.rest.dto {
    /// <summary>
    /// A server entry from the available-servers list; all values are fixed once constructed.
    /// </summary>
    public class AvailableServerDTO : AbstractBcfDTO
    {
        /// <summary>
        /// Arguments are stored as given, with no check for null or empty values.
        /// </summary>
        public AvailableServerDTO(string id, string serverUrl, string bcfVersion) 
            : base( bcfVersion )
        {
            Id = id;
            ServerURL = serverUrl;
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The ID of the server.</para>
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Display Name of the server (e.g. BIMcloud Server)</para>
        /// </summary>
        public string ServerURL { get; }
    }
}
