/*
 * Accessor for a component's identifiers and originating system in the XML schema classes.
 */
namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IComponentWrapper
	{
		string AuthoringToolId { get; set; }
		string IfcGuid { get; set; }
		string OriginatingSystem { get; set; }
	}
}
