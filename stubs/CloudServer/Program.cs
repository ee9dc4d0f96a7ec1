// Stand-in for the product's cloud data server (data API, project administration and the
// notification hub), which can't be had here. It keeps its data in memory, loaded from a JSON file
// (--data, default example-data.json beside the program), and listens on --urls (default
// http://127.0.0.1:5080). File contents are blobs in Azurite at --blob-endpoint (BlobStore).
// Requests carry "Authorization: Bearer <token>" with the token of one of the file's users;
// SignalR's websocket passes it as access_token.
// Each group of endpoints maps itself from its own file (Map(app)).
using CloudServer;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}
string dataFile = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "example-data.json");
builder.Services.AddSingleton(CloudState.Load(dataFile));
builder.Services.AddSingleton(new BlobStore(builder.Configuration["blob-endpoint"] ?? "http://127.0.0.1:10000/devstoreaccount1"));
builder.Services.AddSignalR();

var app = builder.Build();
var state = app.Services.GetRequiredService<CloudState>();

app.MapGet("/health", () => "ok");

// Every other request needs the token of a known user.
app.Use(async (context, next) =>
{
    if (context.Request.Path != "/health")
    {
        string header = context.Request.Headers.Authorization;
        string token = header != null && header.StartsWith("Bearer ") ? header.Substring(7) : context.Request.Query["access_token"];
        var user = state.UserByToken(token);
        if (user == null)
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return;
        }
        context.Items["user"] = user;
    }
    await next();
});

AdminEndpoints.Map(app);
MachineControlEndpoints.Map(app);
FileSyncEndpoints.Map(app);
app.MapHub<DataHub>("/hubs/data");

app.Run();
