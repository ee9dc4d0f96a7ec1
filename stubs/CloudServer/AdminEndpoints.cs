// Stand-in for the cloud data server: the project administration's endpoints (user, tenants,
// projects, members, measurements).
using System.Text.Json.Nodes;

namespace CloudServer
{
    public static class AdminEndpoints
    {
        static readonly string[] UserMembers = { "userUniqueId", "userPrincipalName", "displayName" };
        static readonly string[] ProjectMembers = { "id", "name", "projectNumber" };

        public static void Map(WebApplication app)
        {
            var state = app.Services.GetRequiredService<CloudState>();

            app.MapGet("/admin/user", (HttpContext context) =>
            {
                lock (state) { return CloudState.Json(CloudState.Pick(CloudState.User(context), UserMembers)); }
            });

            // The tenants a user is a member of; module keeps those that have it.
            app.MapGet("/admin/tenants", (string userPrincipalName, string module) =>
            {
                lock (state)
                {
                    var user = state.Users.FirstOrDefault(u => (string)u["userPrincipalName"] == userPrincipalName);
                    if (user == null)
                    {
                        return Results.NotFound();
                    }
                    var tenants = state.Tenants.Where(t => CloudState.IsMember(t, "members", user)
                        && (module == null || (t["modules"]?.AsArray().Any(m => (string)m == module) ?? false)));
                    return CloudState.Json(tenants, "tenantUniqueId", "name");
                }
            });

            app.MapGet("/{tenantId}/admin/projects", (HttpContext context, string tenantId) =>
            {
                lock (state)
                {
                    var error = state.Tenant(context, tenantId, out JsonObject tenant);
                    var user = CloudState.User(context);
                    return error ?? CloudState.Json(CloudState.Items(tenant, "projects").Where(p => CloudState.IsMember(p, "members", user)), ProjectMembers);
                }
            });

            app.MapGet("/{tenantId}/admin/projects/{projectId}", (HttpContext context, string tenantId, string projectId) =>
            {
                lock (state)
                {
                    return state.Project(context, tenantId, projectId, out JsonObject project) ?? CloudState.Json(CloudState.Pick(project, ProjectMembers));
                }
            });

            // Only the tenant's admins create projects; the creator becomes its first member.
            app.MapPost("/{tenantId}/admin/projects", (HttpContext context, string tenantId, JsonObject body) =>
            {
                lock (state)
                {
                    var error = state.Tenant(context, tenantId, out JsonObject tenant);
                    var user = CloudState.User(context);
                    if (error != null)
                    {
                        return error;
                    }
                    if (!CloudState.IsMember(tenant, "admins", user))
                    {
                        return Results.StatusCode(StatusCodes.Status403Forbidden);
                    }
                    if (string.IsNullOrEmpty((string)body["name"]))
                    {
                        return Results.BadRequest("name is required");
                    }
                    var project = new JsonObject
                    {
                        ["id"] = Guid.NewGuid().ToString(),
                        ["name"] = (string)body["name"],
                        ["projectNumber"] = (string)body["projectNumber"],
                        ["members"] = new JsonArray((string)user["userUniqueId"]),
                    };
                    CloudState.Array(tenant, "projects").Add(project);
                    return Results.Text(CloudState.Pick(project, ProjectMembers).ToJsonString(), "application/json", statusCode: StatusCodes.Status201Created);
                }
            });

            app.MapGet("/{tenantId}/admin/projects/{projectId}/users", (HttpContext context, string tenantId, string projectId) =>
            {
                lock (state)
                {
                    return state.Project(context, tenantId, projectId, out JsonObject project)
                        ?? CloudState.Json(state.Users.Where(u => CloudState.IsMember(project, "members", u)), UserMembers);
                }
            });

            // The measurements against a file, or against one object of it.
            app.MapGet("/{tenantId}/admin/projects/{projectId}/measurements", (HttpContext context, string tenantId, string projectId, string fileId, string internalFileId) =>
            {
                lock (state)
                {
                    return state.Project(context, tenantId, projectId, out JsonObject project)
                        ?? CloudState.Json(CloudState.Items(project, "measurements").Where(m => (string)m["fileId"] == fileId
                            && (internalFileId == null || (string)m["internalFileId"] == internalFileId)), "id", "fileId", "internalFileId");
                }
            });
        }
    }
}
