/*
 * Converts comments both ways between schema ICommentWrapper lists and CommentDTO lists; only the
 * schema-to-DTO direction takes a BCF version.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface ICommentParser {

        IList<CommentDTO> ParseSchemaComments(IList<ICommentWrapper> comments, String bcfVersion);
        IList<ICommentWrapper> ParseManyCommentDTOs(IList<CommentDTO> commentDTOs);
    }
}
