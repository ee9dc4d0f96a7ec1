/*
 * Fetches the selected components of one viewpoint as a raw string.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IComponentAdapter
	{
		string GetSelectedComponents(string serverURL, string bcfVersion, string projectId, string topicId, string viewPointId);
	}
}
