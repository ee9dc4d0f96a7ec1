/*
 * Adapts a comment object from the schema namespace aliased as v21 to ICommentWrapper. Every
 * property read and write goes straight to the wrapped SchemaComment, so the wrapper keeps no
 * state of its own and edits land in the object that gets serialized. It is built either empty,
 * around a freshly allocated schema comment, or around an existing one.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    using v21 = weldavik.format.external.bcf.protocol.xml.schema;

    public class CommentWrapper21 : ICommentWrapper
    {
        public CommentWrapper21()
        {
            SchemaComment = new v21.Comment();
        }

        public CommentWrapper21(v21.Comment comment)
        {
            // Null is refused here, so every forwarding property can dereference SchemaComment
            // without its own check.
            SchemaComment = comment ?? throw new ArgumentNullException(nameof(comment));
        }

        public v21.Comment SchemaComment { get; }

        public string Comment1
        {
            get => SchemaComment.Comment1;
            set => SchemaComment.Comment1 = value;
        }

        /// <summary>
        /// Read-only, and it yields null instead of throwing when the comment carries no Viewpoint
        /// reference.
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
        /// This flag is forwarded apart from ModifiedDate, so a caller recording an edit sets both.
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
