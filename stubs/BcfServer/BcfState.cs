// Stand-in for the BCF server and its broker: the in-memory data, loaded from the JSON data file,
// and the sign-in state (sessions, codes and tokens).
using System.Text.Json.Nodes;

namespace BcfServer
{
    /// <summary>
    /// The data file's user, servers (with their OAuth2 clients) and projects; topics, comments,
    /// viewpoints, documents and document references are added to the projects as JSON objects.
    /// Binary data (snapshots, documents) is kept beside them by id. Handlers lock the state while
    /// they read or change it.
    /// </summary>
    public class BcfState
    {
        private readonly JsonObject _root;

        public BcfState(JsonObject root, int tokenSeconds)
        {
            _root = root;
            TokenSeconds = tokenSeconds;
        }

        public static BcfState Load(string path, int tokenSeconds)
        {
            return new BcfState(JsonNode.Parse(File.ReadAllText(path)).AsObject(), tokenSeconds);
        }

        public int TokenSeconds { get; }

        public string User => (string)_root["user"];

        public IEnumerable<JsonObject> Servers => Items(_root, "servers");

        public IEnumerable<JsonObject> Projects => Items(_root, "projects");

        /// <summary>
        /// Broker sessions: the authorization code that the sign-in sent back for each, null until then.
        /// </summary>
        public Dictionary<string, string> Sessions { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Authorization codes waiting to be exchanged, with the client they were issued to.
        /// </summary>
        public Dictionary<string, string> Codes { get; } = new Dictionary<string, string>();

        public Dictionary<string, DateTime> AccessTokens { get; } = new Dictionary<string, DateTime>();

        /// <summary>
        /// Refresh tokens with the client they were issued to.
        /// </summary>
        public Dictionary<string, string> RefreshTokens { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Snapshots by viewpoint guid and documents by document guid.
        /// </summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public JsonObject ServerByClient(string clientId)
        {
            return Servers.FirstOrDefault(s => (string)s["client_id"] == clientId);
        }

        public bool IsValidToken(string token)
        {
            return token != null && AccessTokens.TryGetValue(token, out var expires) && expires > DateTime.UtcNow;
        }

        /// <summary>
        /// A new access and refresh token for the client, as the token endpoint answers them.
        /// </summary>
        public JsonObject IssueTokens(string clientId)
        {
            string access = Guid.NewGuid().ToString("N");
            string refresh = Guid.NewGuid().ToString("N");
            AccessTokens[access] = DateTime.UtcNow.AddSeconds(TokenSeconds);
            RefreshTokens[refresh] = clientId;
            return new JsonObject
            {
                ["access_token"] = access,
                ["token_type"] = "bearer",
                ["expires_in"] = TokenSeconds,
                ["refresh_token"] = refresh,
            };
        }

        public JsonObject Project(string projectId)
        {
            return Projects.FirstOrDefault(p => (string)p["project_id"] == projectId);
        }

        /// <summary>
        /// The object with this guid in the owner's array, null when there is none.
        /// </summary>
        public static JsonObject Find(JsonObject owner, string list, string guid)
        {
            return owner == null ? null : Items(owner, list).FirstOrDefault(i => (string)i["guid"] == guid);
        }

        /// <summary>
        /// The objects of an array member, an empty list when it is missing.
        /// </summary>
        public static IEnumerable<JsonObject> Items(JsonNode owner, string name)
        {
            return owner[name]?.AsArray().Select(n => n.AsObject()) ?? Enumerable.Empty<JsonObject>();
        }

        /// <summary>
        /// The array member, created when it is missing.
        /// </summary>
        public static JsonArray Array(JsonObject owner, string name)
        {
            if (owner[name] == null)
            {
                owner[name] = new JsonArray();
            }
            return owner[name].AsArray();
        }
    }
}
