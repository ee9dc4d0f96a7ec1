/*
 * Carries one topic comment: its id, text, creation author and date, an optional modification date
 * and author, and the id of a linked viewpoint.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class CommentDTO
    {
        public String Id { get; set; }
        public DateTime CreationDate { get; set; }
        public String CreationAuthor { get; set; }
        public DateTime? ModificationDate { get; set; }
        public String ModificationAuthor { get; set; }  
        public String Comment { get; set; }
        public String ViewPointId { get; set; }
    }
}
