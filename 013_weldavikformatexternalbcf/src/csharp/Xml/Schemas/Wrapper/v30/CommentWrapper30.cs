/*
 * Exposes a version 3.0 schema comment through ICommentWrapper by forwarding each member to the
 * matching field of SchemaComment. Edits made through the wrapper therefore reach the serialized
 * object directly. MarkupWrapper30 builds these over the comments of its topic and unwraps them
 * again through SchemaComment when comments are assigned.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class CommentWrapper30 : ICommentWrapper
    {
        public CommentWrapper30()
        {
            SchemaComment = new v30.Comment();
        }

        public CommentWrapper30(v30.Comment comment)
        {
            // Null is refused, so all forwarders can use SchemaComment unchecked.
            SchemaComment = comment ?? throw new ArgumentNullException(nameof(comment));
        }

        public v30.Comment SchemaComment { get; }

        public string Comment1
        {
            get => SchemaComment.Comment1;
            set => SchemaComment.Comment1 = value;
        }

        /// <summary>
        /// Gives null when no Viewpoint is linked; it is not writable here, so the link must be set
        /// on SchemaComment itself.
        /// </summary>
        public string ViewPointGuid => SchemaComment.Viewpoint?.Guid;

        public string Guid
        {
            get => SchemaComment.Guid;
            set => SchemaComment.Guid = value;
        }

        public DateTime Date
        {
            get => SchemaComment.Date;
            set => SchemaComment.Date = value;
        }

        public string Author
        {
            get => SchemaComment.Author;
            set => SchemaComment.Author = value;
        }

        public DateTime ModifiedDate
        {
            get => SchemaComment.ModifiedDate;
            set => SchemaComment.ModifiedDate = value;
        }

        /// <summary>
        /// Kept apart from ModifiedDate; assigning the date does not change this flag through the
        /// wrapper.
        /// </summary>
        public bool ModifiedDateSpecified
        {
            get => SchemaComment.ModifiedDateSpecified;
            set => SchemaComment.ModifiedDateSpecified = value;
        }

        public string ModifiedAuthor
        {
            get => SchemaComment.ModifiedAuthor;
            set => SchemaComment.ModifiedAuthor = value;
        }
    }
}
