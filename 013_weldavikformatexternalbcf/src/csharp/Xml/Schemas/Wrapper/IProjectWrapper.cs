/*
 * Accessor for a project's identifier, name and extension schema reference.
 */
namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IProjectWrapper
	{
		string Guid { get; set; }
		string Name { get; set; }
		string ExtensionSchema { get; set; }
	}
}
