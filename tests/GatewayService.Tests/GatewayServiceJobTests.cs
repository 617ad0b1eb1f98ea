using System.Threading.Channels;
using FrontendService.Contracts.Grpc.V1;
using GatewayService.Application;
using GatewayService.Application.Configuration;
using GatewayService.Application.Traefik;
using GatewayService.Application.WebServices.Services;
using GatewayService.Application.WireGuard.Services;
using GatewayService.Domain.WebServices;
using Grpc.Core;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Solterix.SimplexGate.Clients.ControllerService;
using Solterix.SimplexGate.WireGuard.Interfaces;
using Empty = Google.Protobuf.WellKnownTypes.Empty;

namespace GatewayService.Tests;

[Collection(StandIns.Collection)]
public class GatewayServiceJobTests
{
    /// <summary>
    /// The test's frontend: sends what the test queues and keeps each answer.
    /// </summary>
    public class TestFrontend : GatewayControlService.GatewayControlServiceBase
    {
        /// <summary>
        /// Static, so the service instance the gRPC framework makes for a call shares them with the
        /// test; the counts polled below are totals over everything TestFrontend has handled in the
        /// process.
        /// </summary>
        public static readonly Channel<ControlRequest> Requests = Channel.CreateUnbounded<ControlRequest>();
        public static readonly List<ControlResponse.MessageOneofCase> Answers = [];

        public override async Task ControlMessage(IAsyncStreamReader<ControlResponse> requestStream,
            IServerStreamWriter<ControlRequest> responseStream, ServerCallContext context)
        {
            // Each queued request is written and exactly one answer is read before the next
            // request goes out, so Answers lists the answers in the order of the requests.
            await foreach (var request in Requests.Reader.ReadAllAsync(context.CancellationToken))
            {
                await responseStream.WriteAsync(request);
                await requestStream.MoveNext();
                lock (Answers)
                    Answers.Add(requestStream.Current.MessageCase);
            }
        }
    }

    [Fact]
    public async Task TheServiceRunsTraefikBringsTheTunnelUpHoldsTheLinkAndStopsTraefikAndTheTunnel()
    {
        await using var controller = await TestController.StartAsync();
        controller.TraefikYaml = "http:\n  routers: {}\n";
        controller.WebServices = [Service(1, "intranet"), Service(2, "wiki")];
        await using var frontend = await TestWebServer.StartAsync(app => app.MapGrpcService<TestFrontend>(), services => services.AddGrpc(), frontend: true);
        await using var host = await GatewayTestHost.StartAsync(controller.Url, backgroundServices: true);
        var interfaces = host.Services.GetRequiredService<IWireGuardInterfacesManager>();
        var file = (string name) => Path.Combine(host.TraefikConfigPath, $"{name}.yaml");

        // Waiting for the keepalive's answer means the gateway has reached the frontend; the
        // assertions below rely on the start-up steps being done by then.
        await TestFrontend.Requests.Writer.WriteAsync(new ControlRequest { Keepalive = new Empty() });
        await Poll.Until(() => TestFrontend.Answers.Count == 1);

        // The GW-TEST in the base path is the Gateway:CommonName that GatewayTestHost sets.
        Assert.Contains(host.Logs.Messages, message => message.StartsWith("[Traefik] Traefik stand-in started with: --api.basePath=/_sxgate/GW-TEST/traefik "));
        Assert.Equal(controller.TraefikYaml, await File.ReadAllTextAsync(file("config")));
        Assert.Contains("Address = fd00:5::2/64", await File.ReadAllTextAsync(host.WireGuardConfigFile));
        Assert.True(await interfaces.InterfaceExists(host.WireGuardConfigFile));
        Assert.True(host.Services.GetRequiredService<ApplicationState>().IsConnected);
        // Each web service becomes a file named after its WebServiceName that holds its
        // TraefikYaml, here "wiki-yaml" from Service(2, "wiki").
        Assert.Equal("wiki-yaml", await File.ReadAllTextAsync(file("wiki")));
        Assert.True(File.Exists(file("intranet")));

        // The controller's list is trimmed before the deletion request is queued, so anything the
        // gateway fetches on that request no longer holds intranet.
        controller.WebServices = [Service(2, "wiki")];
        await TestFrontend.Requests.Writer.WriteAsync(new ControlRequest { WebServiceDeletedRequest = new WebServiceIdentifier { WebServiceId = 1 } });
        await Poll.Until(() => TestFrontend.Answers.Count == 2);

        Assert.Equal([ControlResponse.MessageOneofCase.KeepaliveResponse, ControlResponse.MessageOneofCase.WebServiceDeletedResponse], TestFrontend.Answers);
        Assert.False(File.Exists(file("intranet")));
        Assert.True(File.Exists(file("wiki")));

        // The Traefik process id is taken from the service's start log and checked under /proc
        // after the stop, which ties this test to Linux.
        var traefik = host.Logs.Messages.Single(message => message.StartsWith("Traefik proxy service started with pid: ")).Split(": ")[1];
        await host.App.StopAsync();

        Assert.False(await interfaces.InterfaceExists(host.WireGuardConfigFile));
        Assert.False(Directory.Exists($"/proc/{traefik}"));
    }

    [Fact]
    public async Task TheLinkIsNotMadeToAFrontendWhoseCertificateIsNotTrusted()
    {
        await using var controller = await TestController.StartAsync();
        // Counts every request that reaches the frontend's pipeline; with an untrusted certificate
        // the TLS handshake fails first, so the count must stay zero.
        var calls = 0;
        await using var frontend = await TestWebServer.StartAsync(app =>
        {
            app.Use((context, next) => { Interlocked.Increment(ref calls); return next(context); });
            app.MapGrpcService<TestFrontend>();
        }, services => services.AddGrpc(), frontend: true, trusted: false);
        await using var host = await GatewayTestHost.StartAsync(controller.Url, backgroundServices: true);
        var state = host.Services.GetRequiredService<ApplicationState>();

        await Poll.Until(() => state.LastConnectionError != null);

        Assert.StartsWith("Connection status: [Internal]. The SSL connection could not be established", state.LastConnectionError?.Message);
        Assert.False(state.IsConnected);
        Assert.Equal(0, calls);
    }

    private static WebServiceConfiguration Service(long id, string name)
        => new() { WebServiceId = id, WebServiceName = name, TraefikYaml = $"{name}-yaml" };

    [Fact]
    public async Task WithoutApiKeyTheServiceReportsIncompleteConfigurationAndFetchesNothing()
    {
        await using var controller = await TestController.StartAsync();
        // An empty api key: the gateway must report the missing key without calling the
        // controller, whose middleware counts every request, authorized or not.
        await using var host = await GatewayTestHost.StartAsync(controller.Url, apiKey: "", backgroundServices: true);
        var state = host.Services.GetRequiredService<ApplicationState>();

        await Poll.Until(() => state.LastConfigurationError != null);

        Assert.Equal("Configuration incomplete: Missing api key", state.LastConfigurationError?.Message);
        Assert.Contains("Configuration incomplete: Missing api key", host.Logs.Messages);
        Assert.False(state.HasConfiguration);
        Assert.Equal(0, controller.Requests);
    }

    [Fact]
    public async Task HandshakeSendsThePortsAndTheControllersTraefikConfigReplacesTheBuiltInOne()
    {
        await using var controller = await TestController.StartAsync();
        controller.TraefikYaml = "http:\n  routers: {}\n";
        await using var host = await GatewayTestHost.StartAsync(controller.Url);
        var traefik = host.Services.GetRequiredService<ITraefikConfigManager>();
        var configFile = Path.Combine(host.TraefikConfigPath, "config.yaml");

        // Before any controller call, the built-in configuration holds the router for the Traefik
        // api path.
        await traefik.ApplyBuildInConfiguration();
        Assert.Contains("rule: PathPrefix(`/_sxgate/GW-TEST/traefik`)", await File.ReadAllTextAsync(configFile));

        var config = await host.Services.GetRequiredService<ConfigManager>().ReloadGatewayConfiguration();
        await traefik.UpdateTraefikConfig(CancellationToken.None);
        // Applying the built-in configuration again after the update must leave the controller's
        // YAML in the file.
        await traefik.ApplyBuildInConfiguration();

        Assert.Equal("fd00:5::2/64", config.VpnConfig.GatewayAddress);
        var handshake = Assert.Single(controller.Handshakes);
        // Ports 5080, 5443 and 5900 are the Traefik settings of GatewayTestHost; the service api
        // port is the one bound at start, since the host listens on port 0.
        Assert.Equal((5080, 5443, 5900, new Uri(host.App.Urls.First()).Port, "Linux"),
            (handshake.TraefikHttpPort, handshake.TraefikHttpsPort, handshake.TraefikApiPort, handshake.ServiceApiPort, handshake.OperatingSystem));
        Assert.Equal(controller.TraefikYaml, await File.ReadAllTextAsync(configFile));
    }

    [Fact]
    public async Task TunnelFileIsWrittenAndReportedChangedOnlyWhenItsContentChanges()
    {
        await using var controller = await TestController.StartAsync();
        await using var host = await GatewayTestHost.StartAsync(controller.Url);
        var setup = host.Services.GetRequiredService<WireGuardSetupService>();

        // True on the first write, false when the content is unchanged, and true again once the
        // address changes; TestController hands out its current VpnConfig on each handshake, so
        // editing it between calls changes what the next call writes.
        Assert.True(await setup.UpdateWireGuardConfig());
        Assert.False(await setup.UpdateWireGuardConfig());
        controller.VpnConfig.GatewayAddress = "fd00:5::7/64";
        Assert.True(await setup.UpdateWireGuardConfig());

        var tunnel = await File.ReadAllTextAsync(host.WireGuardConfigFile);
        Assert.Contains("Address = fd00:5::7/64", tunnel);
        // The FrontendAllowedIps entries "::1" and "fd00:5::1/128" are joined with a comma.
        Assert.Contains("AllowedIPs = ::1,fd00:5::1/128", tunnel);
        // The file must be readable and writable by its owner alone (mode 0600).
        Assert.Equal(UnixFileMode.UserRead | UnixFileMode.UserWrite, File.GetUnixFileMode(host.WireGuardConfigFile));
    }

    [Fact]
    public async Task AWebServiceNameThatLeavesTheConfigFolderIsRefused()
    {
        await using var host = await GatewayTestHost.StartAsync("http://127.0.0.1:1");
        var manager = (WebServicesManager)host.Services.GetRequiredService<IWebServicesManager>();
        // "../escaped" would resolve to escaped.yaml beside the Traefik config folder rather than
        // inside it; the refusal must come before anything is written there.
        var escaped = Path.Combine(Path.GetDirectoryName(host.TraefikConfigPath)!, "escaped.yaml");

        await Assert.ThrowsAsync<InvalidOperationException>(() => manager.AddWebService(new WebService { Name = "../escaped", Config = "x" }));

        Assert.False(File.Exists(escaped));
    }
}
