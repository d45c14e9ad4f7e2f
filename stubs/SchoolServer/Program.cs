// Stands in for the school's server, which cannot be had here: it holds the pupils of children.json
// and answers only the routes that SchoolRestClients calls, working on the data it holds.
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
var token = app.Configuration["Token"];
School.Children = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "children.json"))).AsArray();

app.Use(async (context, next) =>
{
    if (context.Request.Path.StartsWithSegments("/media") || context.Request.Headers.Authorization == $"Token {token}")
        await next();
    else
        context.Response.StatusCode = 401;
    Console.WriteLine($"{context.Request.Method} {context.Request.Path} {context.Response.StatusCode}");
});

app.MapGet("/iiko/customer/{card}/", (string card, HttpRequest request) =>
    Find(card) is { } child ? Answer(child, request) : Results.NotFound());

app.MapPost("/iiko/customer/{card}/card/lock/", (string card, HttpRequest request) =>
{
    if (Find(card) is not { } child)
        return Results.NotFound();
    child["card_blocked"] = true;
    return Answer(child, request);
});

app.MapPost("/iiko/children/{card}/orders/", async (string card, HttpRequest request) =>
{
    if (Find(card) is not { } child)
        return Results.NotFound();
    if (await Read(request) is not JsonArray orders)
        return Results.BadRequest();
    foreach (var order in orders)
        child["balance"] = child["balance"].GetValue<decimal>() - order["total"].GetValue<decimal>();
    School.Orders[card] = School.Orders.GetValueOrDefault(card, new List<JsonNode>()).Concat(orders).ToList();
    return Results.Ok();
});

app.MapPost("/plugins/activate/", async (HttpRequest request) =>
{
    var version = (await Read(request) as JsonObject)?["version"]?.GetValue<string>();
    if (version == null)
        return Results.BadRequest();
    School.Version = version;
    return Results.Ok();
});

app.MapPut("/iiko/writeoff_stores/", async (HttpRequest request) =>
{
    if (await Read(request) is not JsonArray stores)
        return Results.BadRequest();
    School.Stores = stores;
    return Results.Ok();
});

app.MapGet("/media/{file}", (string file) =>
{
    var path = Path.Combine(AppContext.BaseDirectory, "media", file);
    return File.Exists(path) ? Results.File(path) : Results.NotFound();
});

app.Run();

JsonNode Find(string card) => School.Children.FirstOrDefault(child => child["card_number"].GetValue<string>() == card);

// Photo URLs are kept relative to this server and answered absolute, for the host and port asked.
IResult Answer(JsonNode child, HttpRequest request)
{
    var answer = child.DeepClone();
    foreach (var photo in answer["photos"].AsArray())
        photo["url"] = $"{request.Scheme}://{request.Host}{photo["url"]}";
    return Results.Json(answer);
}

async Task<JsonNode> Read(HttpRequest request)
{
    try
    {
        return await JsonNode.ParseAsync(request.Body);
    }
    catch (JsonException)
    {
        return null;
    }
}

public static class School
{
    public static JsonArray Children = new();
    public static Dictionary<string, List<JsonNode>> Orders = new();
    public static JsonArray Stores = new();
    public static string Version;
}
