/*
 * Converts a point DTO to and from a Newtonsoft JSON token, with no version argument.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using Newtonsoft.Json.Linq;

namespace weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser
{
	public interface IPointParser
	{
		PointDTO JsonToDTO(JToken pointToken);
		JToken DTOToJson(PointDTO point);
	}
}
