/*
 * Returns a viewpoint's selected components as DTOs wrapped in a ResultDTO, using the given server
 * settings.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IComponentHandler
	{
		ResultDTO<IList<ComponentDTO>> getSelectedComponentDTOs(ServerSettingsDTO serverSettings, ViewPointDTO parentViewPoint);
	}
}
