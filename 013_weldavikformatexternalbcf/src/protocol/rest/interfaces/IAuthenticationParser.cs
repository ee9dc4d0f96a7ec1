/*
 * Turns JSON strings from the server into typed results: available servers wrapped in a ResultDTO,
 * server settings, authentication info and an authentication token.
 */
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.dto;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationParser
	{
		ResultDTO<IList<AvailableServerDTO>> ParseAvailabeServers(string availableServersAsJson);
		ServerSettingsDTO ParseClientData(string clientDataAsJson);
		AuthenticationInfo ParseAuthenticationInfo(string authInfoJson);
		IAuthenticationToken ParseToken(string tokenAsJson);
	}
}
