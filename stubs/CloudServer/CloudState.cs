// Stand-in for the cloud data server: its in-memory data, loaded from the JSON data file.
using System.Text.Json.Nodes;

namespace CloudServer
{
    /// <summary>
    /// All data of the server as one JSON tree: users (with their tokens) and tenants, each with
    /// members, admins and projects. Handlers lock the state while they read or change it.
    /// </summary>
    public class CloudState
    {
        private readonly JsonObject _root;

        private CloudState(JsonObject root)
        {
            _root = root;
        }

        public static CloudState Load(string path)
        {
            return new CloudState(JsonNode.Parse(File.ReadAllText(path)).AsObject());
        }

        public IEnumerable<JsonObject> Users => Items(_root, "users");

        public IEnumerable<JsonObject> Tenants => Items(_root, "tenants");

        public JsonObject UserByToken(string token)
        {
            lock (this)
            {
                return token == null ? null : Users.FirstOrDefault(u => (string)u["token"] == token);
            }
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

        public static bool IsMember(JsonNode owner, string list, JsonObject user)
        {
            return owner[list]?.AsArray().Any(m => (string)m == (string)user["userUniqueId"]) ?? false;
        }

        /// <summary>
        /// Copies of the given objects with only the named members.
        /// </summary>
        public static IResult Json(IEnumerable<JsonObject> items, params string[] members)
        {
            return Results.Text(new JsonArray(items.Select(i => (JsonNode)Pick(i, members)).ToArray()).ToJsonString(), "application/json");
        }

        public static JsonObject Pick(JsonObject item, params string[] members)
        {
            return new JsonObject(members.Select(m => KeyValuePair.Create(m, item[m]?.DeepClone())));
        }

        public static IResult Json(JsonNode node)
        {
            return Results.Text(node?.ToJsonString() ?? "null", "application/json");
        }

        /// <summary>
        /// The tenant of a request path for the signed-in user, or the error answer: 404 for an
        /// unknown tenant, 403 when the user is no member.
        /// </summary>
        public IResult Tenant(HttpContext context, string tenantId, out JsonObject tenant)
        {
            tenant = Tenants.FirstOrDefault(t => (string)t["tenantUniqueId"] == tenantId);
            if (tenant == null)
            {
                return Results.NotFound();
            }
            return IsMember(tenant, "members", User(context)) ? null : Results.StatusCode(StatusCodes.Status403Forbidden);
        }

        /// <summary>
        /// The project of a request path, or the error answer (404 unknown, 403 no member).
        /// </summary>
        public IResult Project(HttpContext context, string tenantId, string projectId, out JsonObject project)
        {
            project = null;
            IResult error = Tenant(context, tenantId, out JsonObject tenant);
            if (error != null)
            {
                return error;
            }
            project = Items(tenant, "projects").FirstOrDefault(p => (string)p["id"] == projectId);
            if (project == null)
            {
                return Results.NotFound();
            }
            return IsMember(project, "members", User(context)) ? null : Results.StatusCode(StatusCodes.Status403Forbidden);
        }

        public static JsonObject User(HttpContext context)
        {
            return (JsonObject)context.Items["user"];
        }
    }
}
