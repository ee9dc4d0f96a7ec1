// Stand-in for the BCF server, its OAuth2 sign-in and the product's BCF broker, which can't be had
// here. It keeps its data in memory, loaded from a JSON data file (--data, default
// example-data.json beside the program), and listens on --urls (default http://127.0.0.1:5070).
// Access tokens last --token-seconds (default 3600); the BCF-API resources answer 401 without a
// valid one. Each group of endpoints maps itself from its own file (Map(app)).
using System.Text.RegularExpressions;
using BcfServer;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5070");
}
string dataFile = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "example-data.json");
builder.Services.AddSingleton(BcfState.Load(dataFile, int.Parse(builder.Configuration["token-seconds"] ?? "3600")));

var app = builder.Build();
var state = app.Services.GetRequiredService<BcfState>();

app.MapGet("/health", () => "ok");

// The BCF-API resources need a valid access token.
app.Use(async (context, next) =>
{
    if (Regex.IsMatch(context.Request.Path, "^/bcf/[^/]+/projects"))
    {
        string header = context.Request.Headers.Authorization;
        bool valid;
        lock (state)
        {
            valid = header != null && header.StartsWith("Bearer ") && state.IsValidToken(header.Substring(7));
        }
        if (!valid)
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return;
        }
    }
    await next();
});

SignInEndpoints.Map(app);
BcfApiEndpoints.Map(app);

app.Run();
