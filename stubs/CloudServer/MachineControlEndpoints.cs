// Stand-in for the cloud data server: the machine-control and visualization-tool endpoints of a
// project. The systems, units and connections behind them are plain data the file holds; a
// scheduled send is queued in the project ("scheduledSends") and listed by a GET on its path.
using System.Text.Json.Nodes;

namespace CloudServer
{
    public static class MachineControlEndpoints
    {
        const string Project = "/{tenantId}/projects/{projectId}";
        static readonly string[] Kinds = { "machinecontrol", "visualizationtools" };

        public static void Map(WebApplication app)
        {
            var state = app.Services.GetRequiredService<CloudState>();

            Handle(app, state, "GET", "/exportRules", (project, context, body) => CloudState.Json(project["exportRules"] ?? new JsonArray()));
            Handle(app, state, "GET", "/units/types/localized", (project, context, body) => CloudState.Json(project["unitTypes"] ?? new JsonArray()));
            Handle(app, state, "GET", "/domains", (project, context, body) =>
                CloudState.Json(new JsonObject { ["domains"] = (project["domains"] ?? new JsonArray()).DeepClone() }));

            Handle(app, state, "GET", "/systems/{systemId}", (project, context, body) =>
            {
                var system = System(project, context);
                return system == null ? Results.NotFound() : CloudState.Json(system);
            });
            Handle(app, state, "GET", "/systems/{systemId}/units", (project, context, body) =>
            {
                string systemId = (string)context.Request.RouteValues["systemId"];
                return System(project, context) == null
                    ? Results.NotFound()
                    : CloudState.Json(new JsonArray(CloudState.Items(project, "units").Where(u => (string)u["system"] == systemId).Select(u => u.DeepClone()).ToArray()));
            });

            // The formats that serve every given unit type under the rule type.
            Handle(app, state, "GET", "/exportFormats", (project, context, body) =>
            {
                string[] unitTypes = context.Request.Query["unitTypes"];
                string ruleType = context.Request.Query["exportRuleType"];
                var formats = CloudState.Items(project, "exportFormats").Where(f =>
                    (string.IsNullOrEmpty(ruleType) || Strings(f, "exportRuleTypes").Contains(ruleType))
                    && unitTypes.All(Strings(f, "unitTypes").Contains));
                return CloudState.Json(new JsonArray(formats.Select(f => (JsonNode)(string)f["name"]).ToArray()));
            });

            foreach (string kind in Kinds)
            {
                Handle(app, state, "GET", "/" + kind + "/systems", (project, context, body) =>
                    CloudState.Json(new JsonObject { ["systems"] = OfKind(project, "systems", kind) }));
                Handle(app, state, "GET", "/" + kind + "/connections", (project, context, body) =>
                    CloudState.Json(OfKind(project, "connections", kind)));
                Handle(app, state, "GET", "/" + kind + "/export/send/schedule", (project, context, body) =>
                    CloudState.Json(new JsonArray(CloudState.Items(project, "scheduledSends").Where(s => (string)s["target"] == kind).Select(s => s.DeepClone()).ToArray())));
                Handle(app, state, "POST", "/" + kind + "/export/send/schedule", (project, context, body) => Schedule(project, kind, body));
            }
        }

        /// <summary>
        /// Queues the send of exported files to the systems of one kind.
        /// </summary>
        static IResult Schedule(JsonObject project, string kind, JsonObject body)
        {
            if (string.IsNullOrEmpty((string)body?["exportType"]) || !(body["filesids"]?.AsArray().Count > 0))
            {
                return Results.BadRequest("exportType and filesids are required");
            }
            var send = new JsonObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["target"] = kind,
                ["exportType"] = (string)body["exportType"],
                ["unitTypes"] = body["unittypes"]?.DeepClone(),
                ["fileIds"] = body["filesids"].DeepClone(),
                ["sourceFileId"] = (string)body["sourceFileId"],
                ["sourceFileRev"] = body["sourceFileRev"]?.DeepClone(),
                ["status"] = "Scheduled",
            };
            CloudState.Array(project, "scheduledSends").Add(send);
            return Results.Text(send.ToJsonString(), "application/json", statusCode: StatusCodes.Status202Accepted);
        }

        /// <summary>
        /// Maps one project path: the handler runs, under the state's lock, once the user may see
        /// the project; body is the request's JSON, if any.
        /// </summary>
        static void Handle(WebApplication app, CloudState state, string method, string path, Func<JsonObject, HttpContext, JsonObject, IResult> handler)
        {
            app.MapMethods(Project + path, new[] { method }, async (HttpContext context, string tenantId, string projectId) =>
            {
                JsonObject body = context.Request.HasJsonContentType() ? await context.Request.ReadFromJsonAsync<JsonObject>() : null;
                lock (state)
                {
                    return state.Project(context, tenantId, projectId, out JsonObject project) ?? handler(project, context, body);
                }
            });
        }

        /// <summary>
        /// The system named by the path's systemId (its vendor info id), or null.
        /// </summary>
        static JsonObject System(JsonObject project, HttpContext context)
        {
            string systemId = (string)context.Request.RouteValues["systemId"];
            return CloudState.Items(project, "systems").FirstOrDefault(s => (string)s["vendorinfo"]?["id"] == systemId);
        }

        static JsonArray OfKind(JsonObject project, string list, string kind)
        {
            return new JsonArray(CloudState.Items(project, list)
                .Where(i => string.Equals((string)i["category"], kind, StringComparison.OrdinalIgnoreCase))
                .Select(i => i.DeepClone()).ToArray());
        }

        static IEnumerable<string> Strings(JsonObject owner, string name)
        {
            return owner[name]?.AsArray().Select(n => (string)n) ?? Enumerable.Empty<string>();
        }
    }
}
