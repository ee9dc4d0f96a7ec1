// Stand-in for the cloud data server: the file-sync endpoints of a project, and of the tenant
// directory ("{tenantId}/global/..."), which holds the users' directories. A project keeps its
// tags and its files (name, folder, revision, MD5 and size of the stored blob, lock, tags, import
// mark); the contents are blobs in Azurite (BlobStore), written and read by the clients through
// SAS URLs. Patch jobs apply an uploaded FastRsync delta, or build one against a client's
// signature, in the background. Each change is pushed to the hub groups of the file's tags
// (DataHub), job and workflow statuses to their own groups. An online viewer is not there: a
// model update workflow succeeds for the files that have content and fails for the others.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using FastRsync.Delta;
using FastRsync.Signature;
using Microsoft.AspNetCore.SignalR;
using Misazo.Infrastructure.GeminiConnected.SignalR.Interfaces;
using Misazo.Infrastructure.GeminiConnected.SignalR.Models.TerrainSync;

namespace CloudServer
{
    public static class FileSyncEndpoints
    {
        static readonly string[] Prefixes = { "/{tenantId}/projects/{projectId}", "/{tenantId}/global" };
        static readonly string[] ServerMembers = { "blob", "signatureBlob", "tags" };
        static readonly JsonSerializerOptions EventOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        /// <summary>
        /// One request on a project or on the tenant directory (Project "global").
        /// </summary>
        class Call
        {
            public HttpContext Context;
            public CloudState State;
            public BlobStore Blobs;
            public IHubContext<DataHub, IDataNotificationsHub> Hub;
            public string Tenant;
            public string Project;
            public JsonObject Container;
            public JsonObject User;
            public JsonNode Body;

            public string Route(string name) => (string)Context.Request.RouteValues[name];
            public string Query(string name) => Context.Request.Query[name];
            public IEnumerable<JsonObject> Files => CloudState.Items(Container, "files");
            public JsonObject File(string id) => Files.FirstOrDefault(f => (string)f["metadata"]["id"] == id);
        }

        public static void Map(WebApplication app)
        {
            var state = app.Services.GetRequiredService<CloudState>();

            // The partition tags of every project of the tenant the user is a member of.
            app.MapGet("/{tenantId}/tags", (HttpContext context, string tenantId, string category) =>
            {
                lock (state)
                {
                    var error = state.Tenant(context, tenantId, out JsonObject tenant);
                    var user = CloudState.User(context);
                    return error ?? CloudState.Json(new JsonArray(CloudState.Items(tenant, "projects").Where(p => CloudState.IsMember(p, "members", user))
                        .Select(p => (JsonNode)new JsonObject { ["projectId"] = (string)p["id"], ["tags"] = Tags(p, category) }).ToArray()));
                }
            });
            app.MapGet("/{tenantId}/projects", (HttpContext context, string tenantId) =>
            {
                lock (state)
                {
                    var error = state.Tenant(context, tenantId, out JsonObject tenant);
                    var user = CloudState.User(context);
                    return error ?? CloudState.Json(new JsonArray(CloudState.Items(tenant, "projects").Where(p => CloudState.IsMember(p, "members", user))
                        .Select(p => (JsonNode)(string)p["id"]).ToArray()));
                }
            });

            Handle(app, "GET", "", c => FilesOf(c, c.Files));
            Handle(app, "GET", "/files/tagged/{tagId}", c => FilesOf(c, c.Files.Where(f => HasTag(f, c.Route("tagId")))));
            Handle(app, "GET", "/metadata", c => CloudState.Json(new JsonObject
            {
                ["id"] = c.Project,
                ["size"] = c.Files.Sum(f => (long)f["metadata"]["contentSize"]),
                ["sizeStatus"] = "Calculated",
                ["sizeTimestamp"] = Now(),
                ["coordinateReferenceSystem"] = (string)c.Container["coordinateReferenceSystem"],
            }));
            Handle(app, "GET", "/blobs/new/multiple", c => CloudState.Json(new JsonArray(Enumerable.Range(0, int.Parse(c.Query("count") ?? "1"))
                .Select(_ => c.Blobs.NewBlob()).Select(b => (JsonNode)new JsonObject { ["blobId"] = b.id, ["blobUrl"] = b.url }).ToArray())));

            Handle(app, "POST", "/files/empty", CreateEmptyFiles);
            Handle(app, "GET", "/files/{fileId}/metadata", c => WithFile(c, file => CloudState.Json(Out(file))));
            Handle(app, "GET", "/files/{fileId}/data", c => WithFile(c, file =>
            {
                var answer = Out(file);
                answer["blobUrl"] = c.Blobs.ReadUrl((string)file["blob"]);
                answer["blobSignatureUrl"] = c.Blobs.ReadUrl((string)file["signatureBlob"]);
                return CloudState.Json(answer);
            }));
            // The patch against a given MD5 is only made by a scheduled job (files/data/schedule).
            Handle(app, "GET", "/files/{fileId}/patch", c => WithFile(c, file => Results.NoContent()));
            Handle(app, "POST", "/files/data/schedule", c => ScheduleJobs(c, c.Body?["filesRsyncInfo"], BuildPatch));
            Handle(app, "PUT", "/files/update/schedule", c => ScheduleJobs(c, c.Body?["filesRsyncInfo"], ApplyPatch));
            Handle(app, "PUT", "/files/update", UpdateFiles);
            Handle(app, "GET", "/jobs/{jobId}", c =>
            {
                var job = c.Container["jobs"]?[c.Route("jobId")];
                return job == null ? Results.NotFound() : CloudState.Json(job);
            });

            Handle(app, "PUT", "/files/lock", c => Lock(c, versioned: true));
            Handle(app, "PUT", "/files/lock/unversioned", c => Lock(c, versioned: false));
            Handle(app, "PUT", "/files/unlock", c => Unlock(c, forced: false));
            Handle(app, "PUT", "/files/unlock/force", c => Unlock(c, forced: true));
            Handle(app, "PUT", "/files/rename", Rename);
            Handle(app, "DELETE", "/files/{fileId}", c => WithFile(c, file =>
            {
                if (LockedByOther(c, file))
                {
                    return Results.Conflict("The file is locked by another user");
                }
                CloudState.Array(c.Container, "files").Remove(file);
                Changed(c);
                foreach (string tagId in TagIds(file))
                {
                    _ = c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FilesRemovedFromTagEvent(
                        new FilesRemovedFromTagEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, FilesIds = new List<string> { Id(file) } });
                }
                return Results.NoContent();
            }));
            Handle(app, "PUT", "/files/{fileId}/markasimported", c => WithFile(c, file => MarkAsImported(c, file)));

            Handle(app, "GET", "/tags", c => CloudState.Json(Tags(c.Container, c.Query("category"))));
            Handle(app, "POST", "/tags", CreateTag);
            Handle(app, "GET", "/tags/{tagId}", c => WithTag(c, tag => CloudState.Json(tag)));
            Handle(app, "PUT", "/tags/{tagId}", c => WithTag(c, tag =>
            {
                tag["displayName"] = (string)c.Body?["displayName"] ?? (string)tag["displayName"];
                tag["clientMetadata"] = (string)c.Body?["clientMetadata"];
                return Results.NoContent();
            }));
            Handle(app, "DELETE", "/tags/{tagId}", c => WithTag(c, tag =>
            {
                CloudState.Array(c.Container, "tags").Remove(tag);
                foreach (var file in c.Files)
                {
                    file["tags"]?.AsArray().Remove(file["tags"].AsArray().FirstOrDefault(t => (string)t == (string)tag["id"]));
                }
                Changed(c);
                _ = c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, (string)tag["id"])).TagDeletedEvent(
                    new TagDeletedEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = (string)tag["id"] });
                return Results.NoContent();
            }));
            Handle(app, "PUT", "/tags/{tagId}/files", c => WithTag(c, tag => TagFiles(c, (string)tag["id"], c.Body?["filesIds"], add: true)));
            Handle(app, "PUT", "/tags/{tagId}/files/untag", c => WithTag(c, tag => TagFiles(c, (string)tag["id"], c.Body, add: false)));

            Handle(app, "POST", "/models/2d/update/schedule", c =>
            {
                string workflowId = UpdateModels(c);
                return CloudState.Json(new JsonObject { ["updateId"] = workflowId, ["jobId"] = workflowId });
            });
            Handle(app, "PUT", "/models/3d", c =>
            {
                UpdateModels(c);
                return Results.NoContent();
            });
            Handle(app, "GET", "/workflows/{workflowId}", c =>
            {
                var workflow = c.Container["workflows"]?[c.Route("workflowId")];
                return workflow == null ? Results.NotFound() : CloudState.Json(workflow);
            });
        }

        /// <summary>
        /// Maps a path below a project and below the tenant directory. The handler runs under the
        /// state's lock once the user may see the project (is a member of the tenant).
        /// </summary>
        static void Handle(WebApplication app, string method, string path, Func<Call, IResult> handler)
        {
            var state = app.Services.GetRequiredService<CloudState>();
            var blobs = app.Services.GetRequiredService<BlobStore>();
            var hub = app.Services.GetRequiredService<IHubContext<DataHub, IDataNotificationsHub>>();
            foreach (string prefix in Prefixes)
            {
                app.MapMethods(prefix + path, new[] { method }, async (HttpContext context, string tenantId) =>
                {
                    JsonNode body = context.Request.HasJsonContentType() ? await context.Request.ReadFromJsonAsync<JsonNode>() : null;
                    string projectId = (string)context.Request.RouteValues["projectId"];
                    lock (state)
                    {
                        JsonObject container;
                        IResult error;
                        if (projectId == null)
                        {
                            error = state.Tenant(context, tenantId, out JsonObject tenant);
                            container = tenant == null ? null : (JsonObject)(tenant["global"] ??= new JsonObject());
                        }
                        else
                        {
                            error = state.Project(context, tenantId, projectId, out container);
                        }
                        return error ?? handler(new Call
                        {
                            Context = context, State = state, Blobs = blobs, Hub = hub, Tenant = tenantId, Project = projectId ?? "global",
                            Container = container, User = CloudState.User(context), Body = body,
                        });
                    }
                });
            }
        }

        static IResult WithFile(Call c, Func<JsonObject, IResult> handler)
        {
            var file = c.File(c.Route("fileId"));
            return file == null ? Results.NotFound() : handler(file);
        }

        static IResult WithTag(Call c, Func<JsonObject, IResult> handler)
        {
            var tag = CloudState.Items(c.Container, "tags").FirstOrDefault(t => (string)t["id"] == c.Route("tagId"));
            return tag == null ? Results.NotFound() : handler(tag);
        }

        /// <summary>
        /// The files as a project, with the container's version as ETag; a request whose
        /// If-None-Match holds that version gets 304.
        /// </summary>
        static IResult FilesOf(Call c, IEnumerable<JsonObject> files)
        {
            string etag = $"\"{(int?)c.Container["version"] ?? 0}\"";
            c.Context.Response.Headers.ETag = etag;
            if (c.Context.Request.Headers.IfNoneMatch == etag)
            {
                return Results.StatusCode(StatusCodes.Status304NotModified);
            }
            return CloudState.Json(new JsonObject { ["id"] = c.Project, ["files"] = new JsonArray(files.Select(f => (JsonNode)Out(f)).ToArray()) });
        }

        static JsonArray Tags(JsonObject container, string category)
        {
            return new JsonArray(CloudState.Items(container, "tags")
                .Where(t => string.IsNullOrEmpty(category) || string.Equals((string)t["category"], category, StringComparison.OrdinalIgnoreCase))
                .Select(t => t.DeepClone()).ToArray());
        }

        /// <summary>
        /// A tag's name is unique within its category.
        /// </summary>
        static IResult CreateTag(Call c)
        {
            string name = (string)c.Body?["displayName"];
            string category = (string)c.Body?["category"];
            if (string.IsNullOrEmpty(name))
            {
                return Results.BadRequest("displayName is required");
            }
            if (CloudState.Items(c.Container, "tags").Any(t => (string)t["displayName"] == name && (string)t["category"] == category))
            {
                return Results.Conflict("A tag with this name exists");
            }
            var tag = new JsonObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["displayName"] = name,
                ["category"] = category,
                ["clientMetadata"] = (string)c.Body["clientMetadata"],
            };
            CloudState.Array(c.Container, "tags").Add(tag);
            return Results.Text(tag.ToJsonString(), "application/json", statusCode: StatusCodes.Status201Created);
        }

        /// <summary>
        /// New files without content, locked by their creator and tagged with the given tags. A
        /// name already in the folder is a conflict.
        /// </summary>
        static IResult CreateEmptyFiles(Call c)
        {
            var requested = CloudState.Items(c.Body, "files").ToList();
            if (requested.Any(r => FindByName(c, (string)r["name"], (string)r["path"]) != null))
            {
                return Results.Conflict("A file with this name exists");
            }
            var tags = c.Body["tagIds"]?.AsArray().Select(t => (string)t).Where(t => t != null).ToList() ?? new List<string>();
            var created = new List<JsonObject>();
            foreach (var r in requested)
            {
                string now = Now();
                var file = new JsonObject
                {
                    ["metadata"] = new JsonObject { ["id"] = Guid.NewGuid().ToString(), ["name"] = (string)r["name"], ["path"] = (string)r["path"], ["rev"] = 1, ["contentSize"] = 0L, ["isCompressed"] = false },
                    ["tags"] = new JsonArray(tags.Select(t => (JsonNode)t).ToArray()),
                };
                Stamp(file, "created", "creationTimestamp", c.User, now);
                Stamp(file, "lastModified", "lastModifiedTimestamp", c.User, now);
                Stamp(file, "locked", "lockTimestamp", c.User, now);
                CloudState.Array(c.Container, "files").Add(file);
                created.Add(file);
            }
            Changed(c);
            PushPerTag(c, created, (tagId, files) => c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FilesAddedToTagEvent(
                new FilesAddedToTagEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, Files = files.Select(Args<FileAddedToTagArgs>).ToList() }));
            return Answer(created);
        }

        /// <summary>
        /// New contents from uploaded blobs: the MD5 and size are read off the stored blob, the
        /// revision goes up by one. A file locked by another user is a conflict.
        /// </summary>
        static IResult UpdateFiles(Call c)
        {
            var updates = CloudState.Items(c.Body, "files").ToList();
            var files = updates.Select(u => c.File((string)u["id"])).ToList();
            if (files.Any(f => f == null))
            {
                return Results.NotFound();
            }
            if (files.Any(f => LockedByOther(c, f)))
            {
                return Results.Conflict("The file is locked by another user");
            }
            for (int i = 0; i < files.Count; i++)
            {
                SetContent(c, files[i], (string)updates[i]["fileBlobId"], c.Blobs.Read((string)updates[i]["fileBlobId"]), (string)updates[i]["fileSignatureBlobId"],
                    (bool?)updates[i]["isCompressed"] ?? false, (string)updates[i]["md5Local"], (long?)updates[i]["contentSizeLocal"]);
            }
            ContentUpdated(c, files);
            return Answer(files);
        }

        static void SetContent(Call c, JsonObject file, string blob, byte[] content, string signatureBlob, bool isCompressed, string md5Local, long? contentSizeLocal)
        {
            var metadata = file["metadata"];
            metadata["rev"] = (int)metadata["rev"] + 1;
            metadata["md5"] = Convert.ToBase64String(MD5.HashData(content));
            metadata["contentSize"] = content.LongLength;
            metadata["isCompressed"] = isCompressed;
            metadata["md5Local"] = md5Local;
            metadata["contentSizeLocal"] = contentSizeLocal;
            file["blob"] = blob;
            file["signatureBlob"] = signatureBlob;
            Stamp(file, "lastModified", "lastModifiedTimestamp", c.User, Now());
            Changed(c);
        }

        static void ContentUpdated(Call c, List<JsonObject> files)
        {
            PushPerTag(c, files, (tagId, tagged) => c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FilesContentUpdatedEvent(
                new FilesContentUpdatedEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, Files = tagged.Select(Args<FileContentUpdatedArgs>).ToList() }));
        }

        /// <summary>
        /// One job per entry, answered as Scheduled; the work runs in the background and its end
        /// (Success, or Failed with the error) is pushed to the job's group.
        /// </summary>
        static IResult ScheduleJobs(Call c, JsonNode entries, Func<Call, JsonObject, JsonObject, JsonObject> work)
        {
            var requested = entries?.AsArray().Select(e => e.AsObject()).ToList() ?? new List<JsonObject>();
            if (requested.Any(r => c.File((string)r["id"]) == null))
            {
                return Results.NotFound();
            }
            var jobs = (JsonObject)(c.Container["jobs"] ??= new JsonObject());
            var answer = new JsonArray();
            foreach (var request in requested)
            {
                string jobId = Guid.NewGuid().ToString();
                jobs[jobId] = new JsonObject { ["status"] = "Scheduled" };
                answer.Add(new JsonObject { ["fileId"] = (string)request["id"], ["jobId"] = jobId, ["status"] = "Scheduled" });
                Task.Run(() => RunJob(c, jobId, request, work));
            }
            return CloudState.Json(answer);
        }

        static void RunJob(Call c, string jobId, JsonObject request, Func<Call, JsonObject, JsonObject, JsonObject> work)
        {
            JsonObject job, file;
            lock (c.State)
            {
                file = c.File((string)request["id"]);
            }
            try
            {
                job = work(c, file, request);
                job["status"] = "Success";
            }
            catch (Exception e)
            {
                job = new JsonObject { ["status"] = "Failed", ["error"] = e.Message };
            }
            lock (c.State)
            {
                c.Container["jobs"][jobId] = job;
            }
            var evt = job["metadata"]?.Deserialize<FileMetadataWithTimestamps>(EventOptions);
            _ = c.Hub.Clients.Group(DataHub.JobGroup(c.Tenant, c.Project, jobId)).JobStatusChangedEvent(new JobStatusChangedEvent
            {
                TenantUniqueId = c.Tenant, ProjectId = c.Project, JobId = jobId, Status = (string)job["status"], BlobUrl = (string)job["blobUrl"], Metadata = evt,
            });
        }

        /// <summary>
        /// The client's delta applied to the stored content gives the new revision; the new
        /// signature is the one the client uploaded.
        /// </summary>
        static JsonObject ApplyPatch(Call c, JsonObject file, JsonObject request)
        {
            byte[] basis, delta;
            lock (c.State)
            {
                if (LockedByOther(c, file))
                {
                    throw new InvalidOperationException("The file is locked by another user");
                }
                basis = c.Blobs.Read((string)file["blob"]);
                delta = c.Blobs.Read((string)request["patchBlobId"]);
            }
            var result = new MemoryStream();
            new DeltaApplier(1 << 20).Apply(new MemoryStream(basis), new BinaryDeltaReader(new MemoryStream(delta), null, 1 << 20), result);
            byte[] content = result.ToArray();
            string blob = c.Blobs.Write(content);
            lock (c.State)
            {
                SetContent(c, file, blob, content, (string)request["fileSignatureBlobId"], (bool)file["metadata"]["isCompressed"], (string)request["md5Local"], (long?)request["contentSizeLocal"]);
                ContentUpdated(c, new List<JsonObject> { file });
                return new JsonObject { ["metadata"] = Flat(file) };
            }
        }

        /// <summary>
        /// A delta from the client's content (its uploaded signature) to the stored content,
        /// stored as a blob the client reads.
        /// </summary>
        static JsonObject BuildPatch(Call c, JsonObject file, JsonObject request)
        {
            byte[] signature, content;
            JsonObject metadata;
            lock (c.State)
            {
                signature = c.Blobs.Read((string)request["fileSignatureBlobId"]);
                content = c.Blobs.Read((string)file["blob"]);
                metadata = Flat(file);
            }
            var delta = new MemoryStream();
            new DeltaBuilder(1 << 20).BuildDelta(new MemoryStream(content), new SignatureReader(new MemoryStream(signature), null),
                new AggregateCopyOperationsDecorator(new BinaryDeltaWriter(delta, 1 << 20)));
            return new JsonObject { ["metadata"] = metadata, ["blobUrl"] = c.Blobs.ReadUrl(c.Blobs.Write(delta.ToArray())) };
        }

        /// <summary>
        /// Locks for the user, all or none: a file locked by another user, or (versioned) one
        /// whose revision or MD5 is not the stored one, is a conflict.
        /// </summary>
        static IResult Lock(Call c, bool versioned)
        {
            var requested = CloudState.Items(c.Body, "files").ToList();
            var files = requested.Select(r => c.File((string)r["id"])).ToList();
            if (files.Any(f => f == null))
            {
                return Results.NotFound();
            }
            for (int i = 0; i < files.Count; i++)
            {
                var metadata = files[i]["metadata"];
                if (LockedByOther(c, files[i]) || versioned && ((int)requested[i]["rev"] != (int)metadata["rev"] || (string)requested[i]["md5"] != (string)metadata["md5"]))
                {
                    return Results.Conflict($"{metadata["name"]} is locked by another user or has a newer revision");
                }
            }
            string now = Now();
            files.ForEach(f => Stamp(f, "locked", "lockTimestamp", c.User, now));
            Changed(c);
            PushPerTag(c, files, (tagId, tagged) => c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FilesLockedEvent(
                new FilesLockedEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, Files = tagged.Select(Args<FileLockedArgs>).ToList() }));
            return Answer(files);
        }

        /// <summary>
        /// Releases the user's locks; forced, the tenant's admins release other users' locks too.
        /// A file locked by another user is a conflict (forbidden when forced by a non-admin).
        /// </summary>
        static IResult Unlock(Call c, bool forced)
        {
            var files = c.Body?["filesIds"]?.AsArray().Select(id => c.File((string)id)).ToList() ?? new List<JsonObject>();
            if (files.Any(f => f == null))
            {
                return Results.NotFound();
            }
            if (files.Any(f => LockedByOther(c, f)))
            {
                bool admin = CloudState.IsMember(c.State.Tenants.First(t => (string)t["tenantUniqueId"] == c.Tenant), "admins", c.User);
                if (!forced)
                {
                    return Results.Conflict("The file is locked by another user");
                }
                if (!admin)
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }
            }
            string now = Now();
            foreach (var file in files)
            {
                file["lockedBy"] = file["lockedByDisplayName"] = file["lockedByPrincipalName"] = null;
                file["lockTimestamp"] = now;
            }
            Changed(c);
            PushPerTag(c, files, (tagId, tagged) => c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FilesUnlockedEvent(
                new FilesUnlockedEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, Files = tagged.Select(f => new FileUnlockedArgs { Id = Id(f), UnlockTimestamp = DateTime.Parse(now).ToUniversalTime() }).ToList() }));
            return Answer(files);
        }

        /// <summary>
        /// New names and folders for files the user has locked; a name taken by another file is a
        /// conflict. A rename is a new revision.
        /// </summary>
        static IResult Rename(Call c)
        {
            var requested = CloudState.Items(c.Body, "files").ToList();
            var files = requested.Select(r => c.File((string)r["id"])).ToList();
            if (files.Any(f => f == null))
            {
                return Results.NotFound();
            }
            for (int i = 0; i < files.Count; i++)
            {
                var other = FindByName(c, (string)requested[i]["name"], (string)requested[i]["path"]);
                if ((string)files[i]["lockedBy"] != (string)c.User["userUniqueId"] || other != null && other != files[i])
                {
                    return Results.Conflict("The file is not locked by the user, or the name is taken");
                }
            }
            string now = Now();
            for (int i = 0; i < files.Count; i++)
            {
                var metadata = files[i]["metadata"];
                metadata["name"] = (string)requested[i]["name"];
                metadata["path"] = (string)requested[i]["path"];
                metadata["rev"] = (int)metadata["rev"] + 1;
                Stamp(files[i], "lastModified", "lastModifiedTimestamp", c.User, now);
            }
            Changed(c);
            PushPerTag(c, files, (tagId, tagged) => c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FilesRenamedEvent(
                new FilesRenamedEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, Files = tagged.Select(Args<FileRenamedArgs>).ToList() }));
            return Answer(files);
        }

        /// <summary>
        /// Marks the file as imported into another file of the tenant (found in any of its
        /// projects by id).
        /// </summary>
        static IResult MarkAsImported(Call c, JsonObject file)
        {
            string intoId = (string)c.Body?["importedIntoFileId"];
            var into = c.State.Tenants.Where(t => (string)t["tenantUniqueId"] == c.Tenant)
                .SelectMany(t => CloudState.Items(t, "projects").SelectMany(p => CloudState.Items(p, "files")))
                .FirstOrDefault(f => Id(f) == intoId);
            if (into == null)
            {
                return Results.NotFound();
            }
            string now = Now();
            Stamp(file, "imported", "importedAtTimestamp", c.User, now);
            file["importedToFileId"] = intoId;
            file["importedToFileName"] = (string)into["metadata"]["name"];
            file["importedAtLastChangedTimestamp"] = now;
            Changed(c);
            foreach (string tagId in TagIds(file))
            {
                _ = c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId)).FileMarkedAsImportedEvent(new FileMarkedAsImportedEvent
                {
                    TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, FileId = Id(file),
                    ImportedBy = (string)c.User["userUniqueId"], ImportedByDisplayName = (string)c.User["displayName"], ImportedByPrincipalName = (string)c.User["userPrincipalName"],
                    ImportedToFileId = intoId, ImportedToFileName = (string)into["metadata"]["name"], ImportedAtTimestamp = DateTimeOffset.Parse(now),
                });
            }
            return CloudState.Json(Out(file));
        }

        static IResult TagFiles(Call c, string tagId, JsonNode ids, bool add)
        {
            var files = ids?.AsArray().Select(id => c.File((string)id)).ToList() ?? new List<JsonObject>();
            if (files.Any(f => f == null))
            {
                return Results.NotFound();
            }
            var tagGroup = c.Hub.Clients.Group(DataHub.TagGroup(c.Tenant, c.Project, tagId));
            var changed = files.Where(f => HasTag(f, tagId) != add).ToList();
            foreach (var file in changed)
            {
                var tags = CloudState.Array(file, "tags");
                if (add)
                {
                    tags.Add(tagId);
                }
                else
                {
                    tags.Remove(tags.First(t => (string)t == tagId));
                }
            }
            Changed(c);
            _ = add
                ? tagGroup.FilesAddedToTagEvent(new FilesAddedToTagEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, Files = changed.Select(Args<FileAddedToTagArgs>).ToList() })
                : tagGroup.FilesRemovedFromTagEvent(new FilesRemovedFromTagEvent { TenantUniqueId = c.Tenant, ProjectId = c.Project, TagId = tagId, FilesIds = changed.Select(Id).ToList() });
            return Results.NoContent();
        }

        /// <summary>
        /// Records a model update of the body's model parts as a workflow. The viewer's import is
        /// not there: in the background each file succeeds when it has content, and the workflow
        /// when all do; the result is pushed to the workflow's group.
        /// </summary>
        static string UpdateModels(Call c)
        {
            string workflowId = Guid.NewGuid().ToString();
            var fileIds = CloudState.Items(c.Body, "modelParts").Select(p => (string)p["fileId"]).ToList();
            var workflows = (JsonObject)(c.Container["workflows"] ??= new JsonObject());
            workflows[workflowId] = Workflow("Scheduled", fileIds.Select(id => (id, "Scheduled")));
            Task.Run(() =>
            {
                JsonObject done;
                lock (c.State)
                {
                    var statuses = fileIds.Select(id => (id, (long?)c.File(id)?["metadata"]["contentSize"] > 0 ? "Success" : "Failed")).ToList();
                    done = Workflow(statuses.All(s => s.Item2 == "Success") ? "Success" : "Failed", statuses);
                    workflows[workflowId] = done;
                }
                _ = c.Hub.Clients.Group(DataHub.WorkFlowGroup(c.Tenant, c.Project, workflowId)).WorkflowStatusChangedEvent(new WorkflowStatusChangedEvent
                {
                    TenantUniqueId = c.Tenant, ProjectId = c.Project, WorkflowId = workflowId, Status = (string)done["status"],
                    FilesProcessingStatuses = new FilesProcessingStatusesViewModel(CloudState.Items(done, "filesProcessingStatuses")
                        .Select(s => new FileProcessingStatusViewModel { FileId = (string)s["fileId"], Status = (string)s["status"] })),
                });
            });
            return workflowId;
        }

        static JsonObject Workflow(string status, IEnumerable<(string fileId, string status)> files)
        {
            return new JsonObject
            {
                ["status"] = status,
                ["filesProcessingStatuses"] = new JsonArray(files.Select(f => (JsonNode)new JsonObject { ["fileId"] = f.fileId, ["status"] = f.status }).ToArray()),
            };
        }

        static JsonObject FindByName(Call c, string name, string path)
        {
            return c.Files.FirstOrDefault(f => string.Equals((string)f["metadata"]["name"], name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(((string)f["metadata"]["path"])?.Replace('/', '\\'), path?.Replace('/', '\\'), StringComparison.OrdinalIgnoreCase));
        }

        static bool LockedByOther(Call c, JsonObject file)
        {
            string lockedBy = (string)file["lockedBy"];
            return !string.IsNullOrEmpty(lockedBy) && lockedBy != (string)c.User["userUniqueId"];
        }

        static string Id(JsonObject file) => (string)file["metadata"]["id"];

        static IEnumerable<string> TagIds(JsonObject file) => file["tags"]?.AsArray().Select(t => (string)t) ?? Enumerable.Empty<string>();

        static bool HasTag(JsonObject file, string tagId) => TagIds(file).Contains(tagId);

        static string Now() => DateTime.UtcNow.ToString("o");

        /// <summary>
        /// Sets {prefix}By, {prefix}ByDisplayName, {prefix}ByPrincipalName and the timestamp.
        /// </summary>
        static void Stamp(JsonObject file, string prefix, string timestamp, JsonObject user, string now)
        {
            file[prefix + "By"] = (string)user["userUniqueId"];
            file[prefix + "ByDisplayName"] = (string)user["displayName"];
            file[prefix + "ByPrincipalName"] = (string)user["userPrincipalName"];
            file[timestamp] = now;
        }

        /// <summary>
        /// Every change gives the container a new version (its ETag).
        /// </summary>
        static void Changed(Call c)
        {
            c.Container["version"] = ((int?)c.Container["version"] ?? 0) + 1;
        }

        /// <summary>
        /// The file as clients see it, without the server's own members.
        /// </summary>
        static JsonObject Out(JsonObject file)
        {
            var copy = file.DeepClone().AsObject();
            foreach (string member in ServerMembers)
            {
                copy.Remove(member);
            }
            return copy;
        }

        /// <summary>
        /// The metadata and the other members of a file in one object (the events' form).
        /// </summary>
        static JsonObject Flat(JsonObject file)
        {
            var flat = Out(file);
            var metadata = flat["metadata"].AsObject();
            flat.Remove("metadata");
            foreach (var member in metadata.ToList())
            {
                metadata.Remove(member.Key);
                flat[member.Key] = member.Value;
            }
            return flat;
        }

        static T Args<T>(JsonObject file) => Flat(file).Deserialize<T>(EventOptions);

        static IResult Answer(IEnumerable<JsonObject> files)
        {
            return CloudState.Json(new JsonArray(files.Select(f => (JsonNode)Out(f)).ToArray()));
        }

        /// <summary>
        /// Sends one event per tag of the files, with the files that carry the tag.
        /// </summary>
        static void PushPerTag(Call c, List<JsonObject> files, Func<string, List<JsonObject>, Task> push)
        {
            foreach (string tagId in files.SelectMany(TagIds).Distinct().ToList())
            {
                _ = push(tagId, files.Where(f => HasTag(f, tagId)).ToList());
            }
        }
    }
}
