/*
 * Topic data for export. TopicExporter writes the scalar fields into one row, joins Comments into
 * one cell and gives each entry in ViewPoints its own row. Either list may be null, and the
 * exporter then skips it.
 */
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.csharp.export_.dto
{
	public class TopicDTO
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string Status { get; set; }
		public DateTime CreationDate { get; set; }
		public string CreationAuthor { get; set; }
		public string AssignedTo { get; set; }
		public DateTime? ModifiedDate { get; set; }
		public string ModifiedAuthor { get; set; }
		public IList<CommentDTO> Comments { get; set; }
		public IList<ViewPointDTO> ViewPoints { get; set; }
	}
}
