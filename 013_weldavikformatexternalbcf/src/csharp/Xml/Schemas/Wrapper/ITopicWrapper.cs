/*
 * Accessor for a topic's fields in the XML schema classes. DueDate and ModifiedDate each have a
 * separate Specified flag. ReferenceLink, Labels and DocumentReference are arrays, while IsDeleted
 * and Index are read-only.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface ITopicWrapper
	{
		string Guid { get; set; }
		string Title { get; set; }
		string Description { get; set; }
		string TopicType { get; set; }
		string TopicStatus { get; set; }
		DateTime CreationDate { get; set; }
		string CreationAuthor { get; set; }
		string AssignedTo { get; set; }
		string Stage { get; set; }
		string Priority { get; set; }
		DateTime DueDate { get; set; }
		bool DueDateSpecified { get; set; }
		string[] ReferenceLink { get; set; }
		string[] Labels { get; set; }
		DateTime ModifiedDate { get; set; }
		string ModifiedAuthor { get; set; }
		bool ModifiedDateSpecified { get; set; }
		IDocumentReferenceWrapper[] DocumentReference { get; set; }
		bool IsDeleted { get; }
		int Index { get; }
	}
}
