/*
 * Turns authentication-related JSON into objects: the list of available servers, stored client
 * settings, a server's OAuth2 endpoint description and a token response. Only the server list goes
 * through the argument check and TryParseMany, so it reports failures inside a ResultDTO. The
 * other methods let the JsonParserException from StringToJObject, or any exception from converting
 * a value, propagate to the caller.
 */
using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class AuthenticationParser : AbstractParser, IAuthenticationParser
    {
        #region IAuthenticationParser Members

        public ResultDTO<IList<AvailableServerDTO>> ParseAvailabeServers(string availableServersAsJson)
        {
            //Throw exception if given string is empty
            ThrowArgumentNullExceptionIfParameterNull(availableServersAsJson, "availableServersAsJson");

            Func<JToken, AvailableServerDTO> function = token => ParseAvailableServerFromJToken(token);

            return TryParseMany<AvailableServerDTO>(function, availableServersAsJson, "AvailableServer");
        }

        private AvailableServerDTO ParseAvailableServerFromJToken(JToken server)
        {
            // Value<string> yields null for an absent key, so a server entry missing a field still
            // produces a DTO, with that field null.
            string id = server.Value<string>("id");
            string serverURL = server.Value<string>("server_url");
            string bcfversion = server.Value<string>("bcf_version");

            return new AvailableServerDTO(id, serverURL, bcfversion);
        }

        public ServerSettingsDTO ParseClientData(string clientDataAsJson)
        {
            JObject clientDataObject = StringToJObject(clientDataAsJson);
            // Client settings use PascalCase keys, unlike the snake_case keys of the server
            // responses parsed in the other methods.
            string bcfApiUrl = clientDataObject.Value<string>("BcfURL");
            string serverUrlString = clientDataObject.Value<string>("ServerURL");
            string bcfVersion = clientDataObject.Value<string>("BcfVersion");
            string clientId = clientDataObject.Value<string>("ClientID");
            string clientSecret = clientDataObject.Value<string>("ClientSecret");
            string oauth2CodeURL = clientDataObject.Value<string>("OAuth2CodeURL");
            string scope = clientDataObject.Value<string>("Scope");

            return new ServerSettingsDTO(bcfVersion) { BcfURL = bcfApiUrl, ServerURL = serverUrlString, ClientId = clientId, ClientSecret = clientSecret, Scope = scope, OAuth2CodeUrl = oauth2CodeURL};
        }

        public AuthenticationInfo ParseAuthenticationInfo(string authInfoJson)
        {
            JObject authInfoObject = StringToJObject(authInfoJson);
            // The Root of a freshly parsed object is that object itself.
            return ParseAuthenticationInfoFromJToken(authInfoObject.Root);
        }

        private AuthenticationInfo ParseAuthenticationInfoFromJToken(JToken authInfoToken)
        {
            string authorizationUrl = authInfoToken.Value<string>("oauth2_auth_url");
            string tokenUrl = authInfoToken.Value<string>("oauth2_token_url");
            string dynamicClientUrl = authInfoToken.Value<string>("oauth2_dynamic_client_reg_url");
            // An absent http_basic_supported key reads as false.
            bool httpBasicSupported = authInfoToken.Value<bool>("http_basic_supported");

            return new AuthenticationInfo(authorizationUrl, tokenUrl, dynamicClientUrl, httpBasicSupported);
        }

        public IAuthenticationToken ParseToken(string tokenAsJson)
        {
            JObject tokenObject = StringToJObject(tokenAsJson);
            string accessToken = tokenObject.Value<string>("access_token");
            string refreshToken = tokenObject.Value<string>("refresh_token");
            long secondsTokenIsValidFor = tokenObject.Value<long>("expires_in");
            // If expires_in is missing or 0, it falls back to 3600 seconds, so the token is
            // treated as valid for one hour from parse time.
            if (secondsTokenIsValidFor == 0) secondsTokenIsValidFor = 3600;

            string authenticationSchemeString = tokenObject.Value<string>("token_type");
            AuthenticationScheme authenticationScheme = AuthenticationScheme.Basic;
            // The comparison ignores case, so "Bearer" and "bearer" both select OAuth2; any other
            // token_type keeps Basic.
            if (authenticationSchemeString.ToLower().Equals("bearer"))
                authenticationScheme = AuthenticationScheme.OAuth2;

            // Expiry is an absolute local time computed when parsing; for example, expires_in 1800
            // parsed at 10:00 gives 10:30.
            return new AuthenticationToken(accessToken, refreshToken, DateTime.Now.AddSeconds(secondsTokenIsValidFor), authenticationScheme);
        }
        #endregion
    }
}
