namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// A document stored on the server for a project.
    /// </summary>
    public class DocumentDTO : AbstractBcfDTO
    {
        public DocumentDTO( string bcfVersion )
            :base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The UUID of the reference document or IFC structure.</para>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>File name is an additional human readable field which provides the file name of the referenced document.</para>
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Parent project of the document.</para>
        /// </summary>
        public ProjectDTO ParentProject { get; set; }
    }
}
