/*
 * Accessor for a comment in the XML schema classes; ViewPointGuid is read-only, and
 * ModifiedDateSpecified is a flag kept apart from ModifiedDate.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface ICommentWrapper
	{
		string Comment1 { get; set; }
		string ViewPointGuid { get; }
		string Guid { get; set; }
		DateTime Date { get; set; }
		string Author { get; set; }
		DateTime ModifiedDate { get; set; }
		bool ModifiedDateSpecified { get; set; }
		string ModifiedAuthor { get; set; }
	}
}
