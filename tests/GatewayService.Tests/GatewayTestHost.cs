using System.Collections.Concurrent;
using GatewayService.Application;
using GatewayService.Application.Traefik;
using GatewayService.Infrastructure;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayService.Tests;

/// <summary>
/// The test's controller: answers the gateway's calls from the values the test sets, and records them.
/// </summary>
public sealed class TestController : IAsyncDisposable
{
    public const string ApiKey = "gwak-test";

    public ConcurrentQueue<GatewayHandshakeRequest> Handshakes { get; } = new();
    /// <summary>
    /// A field rather than a property, so the middleware can pass it by ref to
    /// Interlocked.Increment.
    /// </summary>
    public int Requests;
    public VpnConfig VpnConfig { get; set; } = new()
    {
        GatewayPrivateKey = "PRIV", GatewayAddress = "fd00:5::2/64", FrontendPublicKey = "PUB",
        FrontendEndpoint = "127.0.0.1:51820", FrontendAllowedIps = ["::1", "fd00:5::1/128"]
    };
    public string TraefikYaml { get; set; } = "http: {}\n";
    public List<WebServiceConfiguration> WebServices { get; set; } = [];

    /// <summary>
    /// Null until StartAsync assigns it, so Url and DisposeAsync work only on an instance made by
    /// StartAsync.
    /// </summary>
    private TestWebServer _server = null!;

    public string Url => _server.Url;

    public static async Task<TestController> StartAsync()
    {
        var controller = new TestController();
        controller._server = await TestWebServer.StartAsync(app =>
        {
            // Runs before every route: it counts the request whether or not it is authorized, then
            // answers 401 unless the Authorization header is exactly "Bearer gwak-test".
            app.Use((context, next) =>
            {
                Interlocked.Increment(ref controller.Requests);
                return context.Request.Headers.Authorization == $"Bearer {ApiKey}" ? next(context) : Results.Unauthorized().ExecuteAsync(context);
            });
            app.MapPost("/api/gateway/handshake", (GatewayHandshakeRequest request) =>
            {
                controller.Handshakes.Enqueue(request);
                // The properties are read at call time, so a test can change VpnConfig,
                // TraefikYaml or WebServices between the gateway's calls.
                return new GatewayConfig { VpnConfig = controller.VpnConfig };
            });
            app.MapGet("/api/gateway/traefik-config", () => controller.TraefikYaml);
            app.MapGet("/api/gateway/web-services", () => controller.WebServices);
        });
        return controller;
    }

    public ValueTask DisposeAsync() => _server.DisposeAsync();
}

/// <summary>
/// The gateway service's classes joined as its Program joins them (AddApplication and AddInfrastructure
/// on a web host), with the settings in a folder of its own and the stand-ins of stubs/bin. The background
/// services run only where a test asks for them.
/// </summary>
public sealed class GatewayTestHost : IAsyncDisposable
{
    /// <summary>
    /// A fresh temporary folder for each host; the Traefik and WireGuard paths below lie inside it.
    /// </summary>
    public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;
    public LogCollector Logs { get; } = new();
    public WebApplication App { get; private set; } = null!;
    public IServiceProvider Services => App.Services;
    public string TraefikConfigPath => Path.Combine(Folder, "traefik");
    public string WireGuardConfigFile => Path.Combine(Folder, "wg", "wg0.conf");

    public static async Task<GatewayTestHost> StartAsync(string controllerUrl, string apiKey = TestController.ApiKey, bool backgroundServices = false)
    {
        var host = new GatewayTestHost();
        Directory.CreateDirectory(host.TraefikConfigPath);
        var builder = WebApplication.CreateSlimBuilder();
        // Port 0 lets the system pick a free port; App.Urls gives the chosen one after StartAsync.
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Gateway:CommonName"] = "GW-TEST",
            ["Gateway:ApiKey"] = apiKey,
            ["Gateway:ControllerUrl"] = controllerUrl,
            ["Traefik:HttpPort"] = "5080",
            ["Traefik:HttpsPort"] = "5443",
            ["Traefik:ApiPort"] = "5900",
            ["Traefik:Executable"] = Path.Combine(StandIns.Bin, "traefik"),
            ["Traefik:ConfigPath"] = host.TraefikConfigPath,
            ["WireGuard:ConfigFile"] = host.WireGuardConfigFile,
        });
        // Debug is the lowest level kept, so the collector also receives debug messages that tests
        // read from Logs.
        builder.Logging.ClearProviders().AddProvider(host.Logs).SetMinimumLevel(LogLevel.Debug);
        builder.Services.AddApplication(builder.Configuration).AddInfrastructure(builder.Configuration);
        // Single throws unless exactly one registration has that implementation type, so the
        // removal fails loudly if a background service is registered twice or not at all.
        if (!backgroundServices)
            foreach (var type in new[] { typeof(ApplicationBackgroundService), typeof(TraefikBackgroundService) })
                builder.Services.Remove(builder.Services.Single(descriptor => descriptor.ImplementationType == type));
        host.App = builder.Build();
        await host.App.StartAsync();
        return host;
    }

    public async ValueTask DisposeAsync()
    {
        await App.StopAsync();
        await App.DisposeAsync();
    }
}

/// <summary>
/// Keeps every log entry written through it.
/// </summary>
public sealed class LogCollector : ILoggerProvider
{
    public ConcurrentQueue<(LogLevel Level, string Message)> Entries { get; } = new();

    public IEnumerable<string> Messages => Entries.Select(entry => entry.Message);

    /// <summary>
    /// Every category writes to the owner's one queue, so Entries holds all loggers' messages in
    /// the order they were written.
    /// </summary>
    public ILogger CreateLogger(string categoryName) => new Collector(this);

    public ILogger<T> CreateLogger<T>() => new Logger<T>(new LoggerFactory([this]));

    public void Dispose() { }

    private sealed class Collector(LogCollector owner) : ILogger
    {
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        /// <summary>
        /// Always enabled; level filtering is left to the minimum level set on the logging builder.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => true;
        /// <summary>
        /// Only the formatted text is kept, so an exception passed alongside shows up only as far
        /// as the formatter puts it in that text.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
            => owner.Entries.Enqueue((logLevel, formatter(state, exception)));
    }
}

/// <summary>
/// Puts the WireGuard stand-ins of stubs/bin first on PATH, with their state in a folder of the test run.
/// The tests that bring wg0 up share that state, so they run one after another in this collection.
/// </summary>
public static class StandIns
{
    public const string Collection = "WireGuard stand-in state";

    public static string Bin { get; }

    /// <summary>
    /// Runs once, on the first use of Bin or Use().
    /// </summary>
    static StandIns()
    {
        var root = AppContext.BaseDirectory;
        // Walks up from the test binaries to the folder that holds Gateway.slnx; if none is found,
        // the walk reaches the root, where GetDirectoryName gives null and Path.Combine throws.
        while (!File.Exists(Path.Combine(root, "Gateway.slnx")))
            root = Path.GetDirectoryName(root)!;
        Bin = Path.Combine(root, "stubs", "bin");
        Environment.SetEnvironmentVariable("PATH", $"{Bin}:{Environment.GetEnvironmentVariable("PATH")}");
        Environment.SetEnvironmentVariable("WG_STANDIN_STATE", Directory.CreateTempSubdirectory().FullName);
    }

    /// <summary>
    /// Its empty body only makes the static constructor run.
    /// </summary>
    public static void Use() { }
}

public static class Poll
{
    /// <summary>
    /// Waits up to five seconds for the condition.
    /// </summary>
    public static async Task Until(Func<bool> condition)
    {
        // 100 checks 50 ms apart make up the five seconds; on timeout it returns without throwing,
        // leaving the caller's assertions to fail.
        for (var i = 0; i < 100 && !condition(); i++)
            await Task.Delay(50);
    }
}
