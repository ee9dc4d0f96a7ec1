/*
 * Builds the selected-components URI from server, version, project, topic and viewpoint.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IComponentAdapterUriFactory
	{
		Uri CreateGetSelectedComponentsUri(string serverUrl, string bcfVersion, string projectId, string topicId, string viewPointId);
	}
}
