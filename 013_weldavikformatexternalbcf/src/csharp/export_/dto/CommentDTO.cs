/*
 * Comment data for export. ModificationDate is nullable, while CreationDate is not; the Excel
 * exporter writes author, creation date and text.
 */
using System;

namespace weldavik.format.external.bcf.csharp.export_.dto
{
	public class CommentDTO
	{
		public string Id { get; set; }
		public DateTime CreationDate { get; set; }
		public string CreationAuthor { get; set; }
		public DateTime? ModificationDate { get; set; }
		public string ModificationAuthor { get; set; }
		public string Comment { get; set; }
	}
}
