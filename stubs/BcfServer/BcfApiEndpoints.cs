// Stand-in for the BCF server: the BCF-API resources under /bcf/{2.1|3.0}/projects that the
// client calls (projects, extensions, topics, comments, viewpoints with snapshots and selections,
// documents and document references), kept in memory.
using System.Text.Json.Nodes;
using static BcfServer.SignInEndpoints;

namespace BcfServer
{
    public static class BcfApiEndpoints
    {
        static readonly JsonArray ProjectActions = new JsonArray("update", "createTopic", "createDocument");
        static readonly JsonArray TopicActions = new JsonArray("update", "updateDocumentReferences", "createComment", "createViewpoint", "delete");
        static readonly JsonArray CommentActions = new JsonArray("update", "delete");
        static readonly string[] TopicFields = { "title", "topic_type", "topic_status", "reference_links", "priority", "labels", "assigned_to", "stage", "description", "due_date" };
        static readonly string[] CommentFields = { "comment", "viewpoint_guid", "reply_to_comment_guid" };

        public static void Map(WebApplication app)
        {
            var state = app.Services.GetRequiredService<BcfState>();
            var projects = app.MapGroup("/bcf/{version}/projects");

            projects.MapGet("", () => Locked(state, () =>
                Json(new JsonArray(state.Projects.Select(p => (JsonNode)new JsonObject
                {
                    ["project_id"] = (string)p["project_id"],
                    ["name"] = (string)p["name"],
                    ["authorization"] = new JsonObject { ["project_actions"] = ProjectActions.DeepClone() },
                }).ToArray()))));

            projects.MapPut("/{projectId}", (string projectId, JsonObject body) => Locked(state, () =>
            {
                var project = state.Project(projectId);
                if (project == null)
                    return Results.NotFound();
                project["name"] = (string)body["name"];
                return Json(new JsonObject { ["project_id"] = projectId, ["name"] = (string)project["name"] });
            }));

            // 2.1 names the user list user_id_type; the actions sit at the top level.
            projects.MapGet("/{projectId}/extensions", (string version, string projectId) => Locked(state, () =>
            {
                var extensions = state.Project(projectId)?["extensions"]?.DeepClone().AsObject();
                if (extensions == null)
                    return Results.NotFound();
                if (version == "2.1" && extensions.Remove("users", out var users))
                    extensions["user_id_type"] = users;
                extensions["project_actions"] = ProjectActions.DeepClone();
                extensions["topic_actions"] = TopicActions.DeepClone();
                extensions["comment_actions"] = CommentActions.DeepClone();
                return Json(extensions);
            }));

            MapChildren(projects, state, "/{projectId}/topics", "topics", TopicFields, TopicActions, "topic_actions", "creation_date", "creation_author");
            MapChildren(projects, state, "/{projectId}/topics/{topicId}/comments", "comments", CommentFields, CommentActions, "comment_actions", "date", "author");

            projects.MapGet("/{projectId}/topics/{topicId}/viewpoints", (string projectId, string topicId) => Locked(state, () =>
                Children(state, projectId, topicId, "viewpoints")));

            // The snapshot's data and the components are kept apart from the viewpoint's JSON.
            projects.MapPost("/{projectId}/topics/{topicId}/viewpoints", (string projectId, string topicId, JsonObject body) => Locked(state, () =>
            {
                var project = state.Project(projectId);
                if (BcfState.Find(project, "topics", topicId) == null)
                    return Results.NotFound();
                var viewpoint = new JsonObject { ["guid"] = Guid.NewGuid().ToString(), ["topic_guid"] = topicId };
                // Only the cameras, the snapshot and the component selection are kept, unlike
                // BCF-API viewpoints, which also carry lines, clipping planes, bitmaps and
                // coloring and visibility components; in this stub those parts of the body are
                // dropped.
                foreach (string camera in new[] { "orthogonal_camera", "perspective_camera" })
                    if (body[camera] != null)
                        viewpoint[camera] = body[camera].DeepClone();
                if (body["snapshot"]?["snapshot_data"] != null)
                {
                    state.Files[(string)viewpoint["guid"]] = Convert.FromBase64String((string)body["snapshot"]["snapshot_data"]);
                    viewpoint["snapshot"] = new JsonObject { ["snapshot_type"] = (string)body["snapshot"]["snapshot_type"] };
                }
                BcfState.Array(project, "viewpoints").Add(viewpoint);
                BcfState.Array(project, "selections").Add(new JsonObject
                {
                    ["guid"] = (string)viewpoint["guid"],
                    ["selection"] = body["components"]?["selection"]?.DeepClone() ?? new JsonArray(),
                });
                return Json(viewpoint, 201);
            }));

            // The snapshot is always sent as image/png, whatever its snapshot_type, unlike
            // BCF-API, which also allows jpg snapshots.
            projects.MapGet("/{projectId}/topics/{topicId}/viewpoints/{viewpointId}/snapshot", (string projectId, string viewpointId) => Locked(state, () =>
                BcfState.Find(state.Project(projectId), "viewpoints", viewpointId) != null && state.Files.TryGetValue(viewpointId, out var png)
                    ? Results.Bytes(png, "image/png") : Results.NotFound()));

            projects.MapGet("/{projectId}/topics/{topicId}/viewpoints/{viewpointId}/selection", (string projectId, string viewpointId) => Locked(state, () =>
            {
                var selection = BcfState.Find(state.Project(projectId), "selections", viewpointId);
                return selection == null ? Results.NotFound() : Json(new JsonObject { ["selection"] = selection["selection"].DeepClone() });
            }));

            projects.MapGet("/{projectId}/documents", (string projectId) => Locked(state, () =>
            {
                var project = state.Project(projectId);
                return project == null ? Results.NotFound() : Json(BcfState.Array(project, "documents").DeepClone());
            }));

            // The document's bytes are the body; its name comes in the Content-Disposition header.
            projects.MapPost("/{projectId}/documents", async (HttpContext context, string projectId) =>
            {
                var data = new MemoryStream();
                await context.Request.Body.CopyToAsync(data);
                string fileName = System.Net.Http.Headers.ContentDispositionHeaderValue.Parse(context.Request.Headers.ContentDisposition).FileName?.Trim('"');
                return Locked(state, () =>
                {
                    var project = state.Project(projectId);
                    if (project == null || string.IsNullOrEmpty(fileName))
                        return project == null ? Results.NotFound() : Results.BadRequest();
                    var document = new JsonObject { ["guid"] = Guid.NewGuid().ToString(), ["filename"] = fileName };
                    state.Files[(string)document["guid"]] = data.ToArray();
                    BcfState.Array(project, "documents").Add(document);
                    return Json(document, 201);
                });
            });

            projects.MapGet("/{projectId}/documents/{documentId}", (string projectId, string documentId) => Locked(state, () =>
                BcfState.Find(state.Project(projectId), "documents", documentId) != null
                    ? Results.Bytes(state.Files[documentId], "application/octet-stream") : Results.NotFound()));

            projects.MapGet("/{projectId}/topics/{topicId}/document_references", (string projectId, string topicId) => Locked(state, () =>
                Children(state, projectId, topicId, "document_references")));

            projects.MapPost("/{projectId}/topics/{topicId}/document_references", (string projectId, string topicId, JsonObject body) => Locked(state, () =>
            {
                var project = state.Project(projectId);
                if (BcfState.Find(project, "topics", topicId) == null)
                    return Results.NotFound();
                var reference = new JsonObject { ["guid"] = Guid.NewGuid().ToString(), ["topic_guid"] = topicId };
                foreach (string field in new[] { "url", "document_guid", "description" })
                    if (body[field] != null)
                        reference[field] = (string)body[field];
                BcfState.Array(project, "document_references").Add(reference);
                return Json(reference, 201);
            }));
        }

        /// <summary>
        /// List, create, replace and delete of topics (below a project) or comments (below a
        /// topic): the server sets the guid, the creation date and author, the modification on a
        /// replace, and the actions the user may take; the client's fields are copied.
        /// </summary>
        private static void MapChildren(RouteGroupBuilder projects, BcfState state, string route, string list, string[] fields,
            JsonArray actions, string actionsName, string dateName, string authorName)
        {
            bool isComment = list == "comments";

            // BCF-API defines query options such as $filter and $orderby for topic lists; this
            // stub ignores them and returns every topic of the project.
            projects.MapGet(route, (string projectId, string topicId) => Locked(state, () =>
                isComment ? Children(state, projectId, topicId, list) : Json(BcfState.Array(state.Project(projectId) ?? new JsonObject(), list).DeepClone())));

            projects.MapPost(route, (string projectId, string topicId, JsonObject body) => Locked(state, () =>
            {
                var project = state.Project(projectId);
                if (project == null || (isComment && BcfState.Find(project, "topics", topicId) == null))
                    return Results.NotFound();
                var item = new JsonObject { ["guid"] = Guid.NewGuid().ToString() };
                if (isComment)
                    item["topic_guid"] = topicId;
                else
                    item["server_assigned_id"] = "ISSUE-" + (BcfState.Items(project, list).Count() + 1);
                item[dateName] = DateTime.UtcNow.ToString("o");
                item[authorName] = state.User;
                // Every item gets the full list of actions for any user, whereas a BCF-API server
                // reports the actions the current user is granted.
                item["authorization"] = new JsonObject { [actionsName] = actions.DeepClone() };
                Copy(body, item, fields);
                BcfState.Array(project, list).Add(item);
                return Json(item, 201);
            }));

            projects.MapPut(route + "/{id}", (string projectId, string id, JsonObject body) => Locked(state, () =>
            {
                var item = BcfState.Find(state.Project(projectId), list, id);
                if (item == null)
                    return Results.NotFound();
                foreach (string field in fields)
                    item.Remove(field);
                Copy(body, item, fields);
                item["modified_date"] = DateTime.UtcNow.ToString("o");
                item["modified_author"] = state.User;
                return Json(item);
            }));

            projects.MapDelete(route + "/{id}", (string projectId, string id) => Locked(state, () =>
            {
                var project = state.Project(projectId);
                var item = BcfState.Find(project, list, id);
                if (item == null)
                    return Results.NotFound();
                BcfState.Array(project, list).Remove(item);
                return Results.NoContent();
            }));
        }

        private static void Copy(JsonObject from, JsonObject to, string[] fields)
        {
            foreach (string field in fields)
                if (from[field] != null)
                    to[field] = from[field].DeepClone();
        }

        /// <summary>
        /// The project's objects of a list that belong to one topic.
        /// </summary>
        private static IResult Children(BcfState state, string projectId, string topicId, string list)
        {
            var project = state.Project(projectId);
            if (BcfState.Find(project, "topics", topicId) == null)
                return Results.NotFound();
            return Json(new JsonArray(BcfState.Items(project, list).Where(i => (string)i["topic_guid"] == topicId).Select(i => i.DeepClone()).ToArray()));
        }

        private static IResult Locked(BcfState state, Func<IResult> handler)
        {
            lock (state)
            {
                return handler();
            }
        }
    }
}
