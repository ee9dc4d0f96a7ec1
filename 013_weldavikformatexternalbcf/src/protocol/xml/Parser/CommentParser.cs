/*
 * Converts BCF comments in both directions: ParseSchemaComments turns schema comment wrappers into
 * CommentDTOs, and ParseManyCommentDTOs builds new wrappers from the factory supplied at
 * construction. For version "3.0", comments with neither text nor viewpoint are dropped when
 * reading. Modification date and author travel together and are written back only when they
 * describe a change after creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using weldavik.format.external.bcf.protocol.xml.schema.v21;

namespace weldavik.format.external.bcf.protocol.xml.Parser {
    public class CommentParser : ICommentParser {
		private ISchemaWrapperFactory m_schemaWrapperFactory;

		public CommentParser(ISchemaWrapperFactory schemaWrapperFactory) {
            m_schemaWrapperFactory = schemaWrapperFactory;
		}

        public IList<CommentDTO> ParseSchemaComments(IList<ICommentWrapper> schemaComments, string bcfVersion)
        {
            // Null and empty input both yield a fresh empty list, so callers never receive null.
            if (schemaComments == null || schemaComments.Count == 0)
            {
                return new List<CommentDTO>();
            }

            // Entries for which ParseSchemaComment returns null are filtered out, so the result
            // can be shorter than the input.
            return schemaComments.Select(comment => ParseSchemaComment(comment, bcfVersion)).Where(comment => comment != null).ToList();
        }

        private CommentDTO ParseSchemaComment(ICommentWrapper comment, string bcfVersion)
        {
            // Applies only when the version is "3.0"; for other versions a comment with no text
            // and no viewpoint is kept.
            if (bcfVersion == "3.0" && String.IsNullOrEmpty(comment.Comment1) && comment.ViewPointGuid == null)
            {
                return null;
            }

            return new CommentDTO
            {
                Id = comment.Guid,
                CreationDate = comment.Date,
                CreationAuthor = comment.Author,
                ModificationDate = comment.ModifiedDate == default(DateTime)? default(DateTime?) : comment.ModifiedDate,
                ModificationAuthor = comment.ModifiedDateSpecified ? comment.ModifiedAuthor : null,
                Comment = comment.Comment1,
                ViewPointId = comment.ViewPointGuid
            };
        }

        public IList<ICommentWrapper> ParseManyCommentDTOs(IList<CommentDTO> commentDTOs)
        {
            // Null yields an empty list; otherwise every DTO maps to exactly one wrapper, with no
            // filtering.
            if (commentDTOs == null)
            {
                return new List<ICommentWrapper>();
            }

            return commentDTOs.Select(comment => ParseCommentDTO(comment))
                          .ToList();
        }

        private ICommentWrapper ParseCommentDTO(CommentDTO commentDTO)
        {
            ICommentWrapper schemaComment = m_schemaWrapperFactory.CreateComment();

            schemaComment.Guid = commentDTO.Id;
            schemaComment.Comment1 = commentDTO.Comment;
            schemaComment.Date = commentDTO.CreationDate;
            schemaComment.Author = commentDTO.CreationAuthor;

            // Example: a creation date and a modification date both at 10:00, with an author set,
            // write no modification fields, so the wrapper keeps them as the factory created them.
            if (NeedToSetModifiedProperties(commentDTO))
            {
                schemaComment.ModifiedDate = (DateTime)commentDTO.ModificationDate;
                schemaComment.ModifiedAuthor = commentDTO.ModificationAuthor;
                schemaComment.ModifiedDateSpecified = true;
            }

            return schemaComment;
        }

        private bool NeedToSetModifiedProperties(CommentDTO commentDTO)
        {
            return (commentDTO.ModificationDate != null && commentDTO.ModificationAuthor != null && commentDTO.CreationDate != (DateTime)commentDTO.ModificationDate);
        }
    }
}
