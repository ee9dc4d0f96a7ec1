namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// A link from a topic to a document, either held on the server or reached externally.
    /// </summary>
    public class DocumentReferenceDTO : AbstractBcfDTO
    {
        public DocumentReferenceDTO( string bcfVersion )
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The UUID of the reference document or IFC structure.</para>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Description can also contain additional human readable info for the document reference.</para>
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Indicator showing if a document reference links to a document which is stored in the BIMcollab Server (false), or which is externally available (true).</para>
        /// </summary>
        public bool IsExternal { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The attribute called URL is a flexible string field which should contain a link to an external document. For internal documents it should contain the UUID of the document.</para>
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// <para>Required: Yes, if server_assigned_id is not provided</para>
        /// <para>Parent topic of this doc reference</para>
        /// </summary>
        public TopicDTO ParentTopic { get; set; }
    }
}
