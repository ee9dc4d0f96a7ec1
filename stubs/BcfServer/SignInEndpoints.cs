// Stand-in for the product's BCF broker (the server list, each server's client data and the relay
// of authorization codes) and for the BCF server's OAuth2 sign-in. Signing in needs no password:
// opening the sign-in page signs in the data file's user at once.
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

namespace BcfServer
{
    public static class SignInEndpoints
    {
        public static void Map(WebApplication app)
        {
            var state = app.Services.GetRequiredService<BcfState>();

            // Broker: the servers this application version may use; each is this server.
            app.MapGet("/getBcfServers/{applicationVersion}", (HttpContext context, string applicationVersion) =>
            {
                lock (state)
                {
                    var servers = state.Servers.Select(s => new JsonObject
                    {
                        ["id"] = (string)s["id"],
                        ["server_url"] = BaseUrl(context),
                        ["bcf_version"] = (string)s["bcf_version"],
                    });
                    return Results.Text(new JsonArray(servers.ToArray<JsonNode>()).ToJsonString(), "application/json");
                }
            });

            // Broker: opens a session and hands out the client data of one server.
            app.MapGet("/getBcfClientData/{sessionId}/{serverId}", (HttpContext context, string sessionId, string serverId) =>
            {
                lock (state)
                {
                    var server = state.Servers.FirstOrDefault(s => (string)s["id"] == serverId);
                    if (server == null)
                    {
                        return Results.NotFound();
                    }
                    state.Sessions[sessionId] = null;
                    return Json(new JsonObject
                    {
                        ["BcfURL"] = BaseUrl(context),
                        ["ServerURL"] = BaseUrl(context),
                        ["BcfVersion"] = (string)server["bcf_version"],
                        ["ClientID"] = (string)server["client_id"],
                        ["ClientSecret"] = (string)server["client_secret"],
                        ["OAuth2CodeURL"] = BaseUrl(context) + "/oauth2code",
                        ["Scope"] = "openid",
                    });
                }
            });

            // Broker: where the sign-in sends the browser back with the code of a session.
            app.MapGet("/oauth2code", (string code, [FromQuery(Name = "state")] string sessionId) =>
            {
                lock (state)
                {
                    if (code == null || sessionId == null || !state.Sessions.ContainsKey(sessionId))
                    {
                        return Results.BadRequest();
                    }
                    state.Sessions[sessionId] = code;
                    return Results.Text("Signed in. You can close this window.");
                }
            });
            app.MapGet("/getBcfClientToken/{sessionId}", (string sessionId) =>
            {
                lock (state)
                {
                    if (!state.Sessions.TryGetValue(sessionId, out string code))
                    {
                        return Results.NotFound();
                    }
                    return Json(code == null ? new JsonObject { ["status"] = "PENDING" } : new JsonObject { ["status"] = "OK", ["token"] = code });
                }
            });

            // BCF server: where its OAuth2 endpoints are (2.1 and the 3.0 foundation API).
            app.MapGet("/bcf/2.1/auth", (HttpContext context) => Json(AuthInfo(context)));
            app.MapGet("/foundation/1.0/auth", (HttpContext context) => Json(AuthInfo(context)));

            // BCF server: the sign-in page; it signs in at once and sends the browser back with a code.
            app.MapGet("/oauth2/auth", (string client_id, [FromQuery(Name = "state")] string sessionId, string redirect_uri) =>
            {
                lock (state)
                {
                    if (state.ServerByClient(client_id) == null || redirect_uri == null)
                    {
                        return Results.BadRequest();
                    }
                    string code = Guid.NewGuid().ToString("N");
                    state.Codes[code] = client_id;
                    return Results.Redirect($"{redirect_uri}?code={code}&state={Uri.EscapeDataString(sessionId ?? "")}");
                }
            });

            // BCF server: exchanges a code (client credentials in a Basic header) or a refresh token
            // (client credentials in the form) for new tokens.
            app.MapPost("/oauth2/token", async (HttpContext context) =>
            {
                var form = await context.Request.ReadFormAsync();
                lock (state)
                {
                    string clientId, clientSecret, issuedTo;
                    if (form["grant_type"] == "authorization_code")
                    {
                        string header = context.Request.Headers.Authorization;
                        string[] credentials = header != null && header.StartsWith("Basic ")
                            ? Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':', 2)
                            : new string[2];
                        (clientId, clientSecret) = (credentials[0], credentials[1]);
                        state.Codes.Remove(form["code"], out issuedTo);
                    }
                    else if (form["grant_type"] == "refresh_token")
                    {
                        (clientId, clientSecret) = (form["client_id"], form["client_secret"]);
                        state.RefreshTokens.Remove(form["refresh_token"], out issuedTo);
                    }
                    else
                    {
                        return Json(new JsonObject { ["error"] = "unsupported_grant_type" }, 400);
                    }
                    var server = state.ServerByClient(clientId);
                    if (server == null || (string)server["client_secret"] != clientSecret || issuedTo != clientId)
                    {
                        return Json(new JsonObject { ["error"] = "invalid_grant" }, 401);
                    }
                    return Json(state.IssueTokens(clientId));
                }
            });
        }

        private static JsonObject AuthInfo(HttpContext context)
        {
            return new JsonObject
            {
                ["oauth2_auth_url"] = BaseUrl(context) + "/oauth2/auth",
                ["oauth2_token_url"] = BaseUrl(context) + "/oauth2/token",
                ["oauth2_dynamic_client_reg_url"] = null,
                ["http_basic_supported"] = false,
                ["supported_oauth2_flows"] = new JsonArray("authorization_code_grant"),
            };
        }

        public static string BaseUrl(HttpContext context)
        {
            return $"{context.Request.Scheme}://{context.Request.Host}";
        }

        public static IResult Json(JsonNode node, int status = 200)
        {
            return Results.Text(node.ToJsonString(), "application/json", Encoding.UTF8, status);
        }
    }
}
