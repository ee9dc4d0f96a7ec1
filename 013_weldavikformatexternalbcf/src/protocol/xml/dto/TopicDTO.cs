/*
 * Carries one BCF topic: its id, its parent project and its text and classification fields. It
 * also carries creation and optional modification data, an optional due date, labels and reference
 * links, plus its comments, viewpoints and document references.
 */
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class TopicDTO
    {
        public String Id { get; set; }
        public ProjectDTO ParentProject { get; set; }       
        public String Title { get; set; } 
        public String Description { get; set; }
        public String Type { get; set; }
        public String Status { get; set; }
        /// <summary>
        /// CreationDate is not nullable, so if it is never set it stays DateTime.MinValue.
        /// ModifiedDate and DueDate use null for an unset value.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public String CreationAuthor { get; set; }
        public String AssignedTo { get; set; }
        public String Stage { get; set; }
        public IList<String> Labels { get; set; }
        public IList<String> ReferenceLinks { get; set; }
        public String Priority { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public String ModifiedAuthor { get; set; }
        public IList<CommentDTO> Comments { get; set; }
        public DateTime? DueDate { get; set; }
        public IList<ViewPointDTO> ViewPoints { get; set; }
        public IList<DocumentReferenceDTO> DocumentReferences { get; set; }
        public Boolean IsDeleted { get; set; }
    }
}
