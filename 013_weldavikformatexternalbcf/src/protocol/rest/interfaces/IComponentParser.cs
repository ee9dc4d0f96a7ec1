/*
 * Parses selected-components JSON into component DTOs for the given parent viewpoint.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IComponentParser
	{
		ResultDTO<IList<ComponentDTO>> ParseManySelected(string selectedComponentsAsJson, ViewPointDTO parentViewPoint);
	}
}
