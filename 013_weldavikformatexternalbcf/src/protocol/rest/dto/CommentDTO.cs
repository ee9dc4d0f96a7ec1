using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// A comment on a topic as exchanged with the server.
    /// </summary>
    public class CommentDTO : AbstractBcfDTO
    {
        public CommentDTO(string bcfVersion)
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The UUID of the comment.</para>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <para>Required: Yes, if server_assigned_id is not provided</para>
        /// <para>Parent topic of the comment.</para>
        /// </summary>
        public TopicDTO ParentTopic { get; set; }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>Author's date and time on creation of the comment.</para>
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>Author's id on creation of the comment.</para>
        /// </summary>
        public string CreationAuthor { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Author's date and time on modification of the comment.</para>
        /// </summary>
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Author's id on modification of the comment.</para>
        /// </summary>
        public string ModificationAuthor { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The comment text</para>
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>The reference UUID to the viewpoint to which this comment is attached.</para>
        /// </summary>
        public string ViewPointId { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>If filled in, references  another comment as predecessor of this comment.</para>
        /// </summary>
        public string ReplyToCommentId { get; set; }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>List of possible actions at the moment</para>
        /// </summary>
        public IList<CommentActionDTO> Actions { get; set; }
    }
}
