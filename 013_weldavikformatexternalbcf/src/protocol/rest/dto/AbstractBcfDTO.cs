namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// Base for the REST DTOs that carry the BCF version they were read from or will be written as.
    /// </summary>
    public abstract class AbstractBcfDTO
    {
        /// <summary>
        /// Leaves BcfVersion null, since it has no setter and can only be given through the other
        /// constructor.
        /// </summary>
        public AbstractBcfDTO()
        {
        }

        public AbstractBcfDTO( string bcfVersion )
        {
            BcfVersion = bcfVersion;
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The version of the bcfXml-files the server provides. This string is passed along to the bcfxml-file-generation if a user creates a new file. Or it is used to identify backend files if the user has opened one, else this value might be ignored.</para>
        /// </summary>
        public string BcfVersion { get; }
    }
}
