using GatewayService.Application;
using GatewayService.Application.Configuration;
using GatewayService.Application.Traefik;
using GatewayService.Application.WebServices.Services;
using GatewayService.Application.WireGuard.Services;
using GatewayService.Domain.WebServices;
using Microsoft.Extensions.DependencyInjection;
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayService.Tests;

public class GatewayServiceJobTests
{
    [Fact]
    public async Task WithoutApiKeyTheServiceReportsIncompleteConfigurationAndFetchesNothing()
    {
        await using var controller = await TestController.StartAsync();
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

        await traefik.ApplyBuildInConfiguration();
        Assert.Contains("rule: PathPrefix(`/_sxgate/GW-TEST/traefik`)", await File.ReadAllTextAsync(configFile));

        var config = await host.Services.GetRequiredService<ConfigManager>().ReloadGatewayConfiguration();
        await traefik.UpdateTraefikConfig(CancellationToken.None);
        await traefik.ApplyBuildInConfiguration();

        Assert.Equal("fd00:5::2/64", config.VpnConfig.GatewayAddress);
        var handshake = Assert.Single(controller.Handshakes);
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

        Assert.True(await setup.UpdateWireGuardConfig());
        Assert.False(await setup.UpdateWireGuardConfig());
        controller.VpnConfig.GatewayAddress = "fd00:5::7/64";
        Assert.True(await setup.UpdateWireGuardConfig());

        var tunnel = await File.ReadAllTextAsync(host.WireGuardConfigFile);
        Assert.Contains("Address = fd00:5::7/64", tunnel);
        Assert.Contains("AllowedIPs = ::1,fd00:5::1/128", tunnel);
        Assert.Equal(UnixFileMode.UserRead | UnixFileMode.UserWrite, File.GetUnixFileMode(host.WireGuardConfigFile));
    }

    [Fact]
    public async Task AWebServiceNameThatLeavesTheConfigFolderIsRefused()
    {
        await using var host = await GatewayTestHost.StartAsync("http://127.0.0.1:1");
        var manager = (WebServicesManager)host.Services.GetRequiredService<IWebServicesManager>();
        var escaped = Path.Combine(Path.GetDirectoryName(host.TraefikConfigPath)!, "escaped.yaml");

        await Assert.ThrowsAsync<InvalidOperationException>(() => manager.AddWebService(new WebService { Name = "../escaped", Config = "x" }));

        Assert.False(File.Exists(escaped));
    }
}
