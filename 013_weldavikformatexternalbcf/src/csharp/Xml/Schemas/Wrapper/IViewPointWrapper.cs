/*
 * Viewpoint accessor with a fixed Guid and deletion flag, but settable viewpoint and snapshot
 * paths.
 */
namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IViewPointWrapper
	{
		string Guid { get; }
		string ViewPointPath { get; set; }
		string SnapshotPath { get; set; }
		bool IsDeleted { get; }
	}
}
