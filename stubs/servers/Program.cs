// Stand-in for the two hosts the gateway talks to, which are not published:
// - the controller (REST on http://127.0.0.1:5100): registers gateways and hands out their configuration,
//   served from data.json, which is read on every request and written back when a gateway is set up;
// - the frontend (gRPC on https://[::1]:8443): commands connected gateways over GatewayControlService.
//   POST /control/{reconnect|created|changed|deleted}/{webServiceId?} on the controller port queues a
//   control request for every connected gateway.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using FrontendService.Contracts.Grpc.V1;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Solterix.SimplexGate.Clients.ControllerService;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(kestrel =>
{
    kestrel.Listen(IPAddress.Loopback, 5100);
    kestrel.Listen(IPAddress.IPv6Loopback, 8443, listen =>
    {
        listen.Protocols = HttpProtocols.Http2;
        listen.UseHttps(FrontendCertificate.Create("CN=SimplexGate stand-in frontend"));
    });
});
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning).AddFilter("Grpc", LogLevel.Warning);
builder.Services.AddGrpc();
var data = new DataFile(
    Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["DataFile"] ?? "data.json"),
    Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["FrontendDataFile"] ?? builder.Configuration["DataFile"] ?? "data.json"));
builder.Services.AddSingleton(data);
builder.Services.AddSingleton<ControlQueue>();

var app = builder.Build();
var log = app.Logger;

app.MapGrpcService<FrontendControlService>();

app.MapPost("/api/gateway/handshake", (HttpRequest request, GatewayHandshakeRequest body) =>
{
    var gateway = data.GatewayOf(request);
    if (gateway is null)
        return Results.Unauthorized();
    log.LogInformation("Handshake of {CommonName}: {Handshake}", gateway["commonName"], JsonSerializer.Serialize(body));
    return Results.Json(new GatewayConfig { VpnConfig = gateway["vpnConfig"].Deserialize<VpnConfig>()! });
});

app.MapGet("/api/gateway/traefik-config", (HttpRequest request) =>
    data.GatewayOf(request) is { } gateway ? Results.Text((string?)gateway["traefikYaml"]) : Results.Unauthorized());

app.MapGet("/api/gateway/web-services", (HttpRequest request) =>
    data.GatewayOf(request) is { } gateway
        ? Results.Json(gateway["webServices"].Deserialize<List<WebServiceConfiguration>>())
        : Results.Unauthorized());

app.MapGet("/api/gateway/info", (HttpRequest request) =>
    data.GatewayOf(request) is { } gateway
        ? Results.Json(new GatewayInfo { Name = (string)gateway["name"]!, CommonName = (string)gateway["commonName"]! })
        : Results.Unauthorized());

app.MapGet("/api/user/details", (HttpRequest request) =>
{
    var (root, user) = data.UserOf(request);
    if (user is null)
        return Results.Unauthorized();
    var organizations = root["organizations"]!.AsArray()
        .Where(organization => DataFile.IsMember(user, (string?)organization!["id"]))
        .Select(organization => organization.Deserialize<Organization>());
    return Results.Json(new UserDetails { Organizations = organizations.ToList()! });
});

app.MapGet("/api/organizations/{organizationId}/gateways", (HttpRequest request, string organizationId) =>
{
    var (root, user) = data.UserOf(request);
    if (user is null)
        return Results.Unauthorized();
    if (!DataFile.IsMember(user, organizationId))
        return Results.StatusCode(StatusCodes.Status403Forbidden);
    return Results.Json(root["gateways"]!.AsArray()
        .Where(gateway => (string?)gateway!["organizationId"] == organizationId)
        .Select(gateway => new GatewayReference { Name = (string)gateway!["name"]!, CommonName = (string)gateway["commonName"]! }));
});

app.MapPost("/api/gateways/{commonName}/setup", (HttpRequest request, string commonName) =>
{
    var (root, user) = data.UserOf(request);
    if (user is null)
        return Results.Unauthorized();
    var gateway = root["gateways"]!.AsArray().FirstOrDefault(gateway => (string?)gateway!["commonName"] == commonName);
    if (gateway is null || !DataFile.IsMember(user, (string?)gateway["organizationId"]))
        return Results.NotFound();
    var apiKey = "gwak-" + RandomNumberGenerator.GetHexString(32, lowercase: true);
    gateway["apiKey"] = apiKey;
    data.Save(root);
    log.LogInformation("Gateway {CommonName} set up with a new api key", commonName);
    return Results.Json(new SetupGatewayResponse { ApiKey = apiKey });
});

app.MapGet("/api/updates/check", (string version) =>
{
    var latestVersion = (string)data.Load()["latestVersion"]!;
    return Results.Json(new UpdateInfo { UpdateAvailable = Version.Parse(latestVersion) > Version.Parse(version), LatestVersion = latestVersion });
});

app.MapPost("/control/{kind}/{webServiceId:long?}", (string kind, long? webServiceId, ControlQueue queue) =>
{
    var webService = new WebServiceIdentifier { WebServiceId = webServiceId ?? 0 };
    ControlRequest? controlRequest = kind switch
    {
        "reconnect" => new() { GatewayReconnectRequest = new Empty() },
        "created" => new() { WebServiceCreatedRequest = webService },
        "changed" => new() { WebServiceChangedRequest = webService },
        "deleted" => new() { WebServiceDeletedRequest = webService },
        _ => null
    };
    return controlRequest is null
        ? Results.NotFound($"Unknown control request '{kind}'")
        : Results.Text($"{controlRequest.MessageCase} queued for {queue.Send(controlRequest)} connected gateway(s)\n");
});

app.Run();

/// <summary>
/// The data file of the controller, and the one the frontend checks api keys against (the same file
/// unless FrontendDataFile names another).
/// </summary>
public class DataFile(string path, string frontendPath)
{
    public JsonNode Load(bool frontend = false) => JsonNode.Parse(File.ReadAllText(frontend ? frontendPath : path))!;

    public void Save(JsonNode root) => File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));

    public JsonNode? GatewayOf(HttpRequest request) => GatewayOf(request.Headers.Authorization.ToString());

    public JsonNode? GatewayOf(string authorization, bool frontend = false)
    {
        const string bearer = "Bearer ";
        var apiKey = authorization.StartsWith(bearer) ? authorization[bearer.Length..] : null;
        return Load(frontend)["gateways"]!.AsArray()
            .FirstOrDefault(gateway => !string.IsNullOrEmpty(apiKey) && (string?)gateway!["apiKey"] == apiKey);
    }

    public (JsonNode Root, JsonNode? User) UserOf(HttpRequest request)
    {
        var root = Load();
        const string basic = "Basic ";
        var authorization = request.Headers.Authorization.ToString();
        if (!authorization.StartsWith(basic))
            return (root, null);
        var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization[basic.Length..])).Split(':', 2);
        var user = root["users"]!.AsArray().FirstOrDefault(user =>
            (string?)user!["username"] == credentials[0] && (string?)user["password"] == credentials.ElementAtOrDefault(1));
        return (root, user);
    }

    public static bool IsMember(JsonNode user, string? organizationId)
        => user["organizations"]!.AsArray().Any(id => (string?)id == organizationId);
}

/// <summary>
/// One queue of control requests for each gateway connected to the frontend.
/// </summary>
public class ControlQueue
{
    private readonly ConcurrentDictionary<Guid, Channel<ControlRequest>> _gateways = new();

    public (Guid Id, ChannelReader<ControlRequest> Reader) Connect()
    {
        var channel = Channel.CreateUnbounded<ControlRequest>();
        var id = Guid.NewGuid();
        _gateways[id] = channel;
        return (id, channel.Reader);
    }

    public void Disconnect(Guid id) => _gateways.TryRemove(id, out _);

    public int Send(ControlRequest request) => _gateways.Values.Count(channel => channel.Writer.TryWrite(request));
}

/// <summary>
/// The frontend's side of the control link: a keepalive every few seconds, the queued control requests
/// in between, and each answer of the gateway logged.
/// </summary>
public class FrontendControlService(DataFile data, ControlQueue queue, ILogger<FrontendControlService> logger)
    : GatewayControlService.GatewayControlServiceBase
{
    private static readonly TimeSpan KeepaliveInterval = TimeSpan.FromSeconds(5);

    public override async Task ControlMessage(IAsyncStreamReader<ControlResponse> requestStream,
        IServerStreamWriter<ControlRequest> responseStream, ServerCallContext context)
    {
        var gateway = data.GatewayOf(context.RequestHeaders.GetValue("authorization") ?? string.Empty, frontend: true);
        if (gateway is null)
        {
            logger.LogWarning("Gateway refused: its bearer token is no gateway's api key");
            throw new RpcException(new Status(StatusCode.Unauthenticated, "Unknown api key"));
        }

        var name = (string?)gateway["commonName"];
        var (id, requests) = queue.Connect();
        logger.LogInformation("Gateway {Name} connected", name);
        var answers = Task.Run(async () =>
        {
            await foreach (var response in requestStream.ReadAllAsync(context.CancellationToken))
                logger.LogInformation("Gateway {Name} answered {Response}", name, response.MessageCase);
        });
        try
        {
            await responseStream.WriteAsync(new ControlRequest { Keepalive = new Empty() });
            while (!context.CancellationToken.IsCancellationRequested)
            {
                using var wait = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken);
                wait.CancelAfter(KeepaliveInterval);
                try
                {
                    var request = await requests.ReadAsync(wait.Token);
                    logger.LogInformation("Sending {Request} to gateway {Name}", request.MessageCase, name);
                    await responseStream.WriteAsync(request);
                }
                catch (OperationCanceledException) when (!context.CancellationToken.IsCancellationRequested)
                {
                    await responseStream.WriteAsync(new ControlRequest { Keepalive = new Empty() });
                }
            }
        }
        catch (Exception) when (context.CancellationToken.IsCancellationRequested)
        {
            // The gateway went away.
        }
        finally
        {
            queue.Disconnect(id);
            logger.LogInformation("Gateway {Name} disconnected", name);
        }

        await answers.ContinueWith(_ => { });
    }
}
