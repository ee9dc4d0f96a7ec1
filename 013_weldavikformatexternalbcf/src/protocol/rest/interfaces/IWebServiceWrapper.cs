/*
 * Lists available servers, resolves a server id to ServerSettingsDTO and gets an authorization
 * code for a session id; Init takes the version, certificate and private key.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IWebServiceWrapper {

        void Init(string applicationVersion, string certificate, string privateKey);
        ResultDTO<IList<AvailableServerDTO>> GetAvailableServers();
        ServerSettingsDTO GetServerSettings(string serverId);
        string GetAuthorizationCode(string sessionId);
    }
}
