using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate;
using Solterix.SimplexGate.Clients.ControllerService;
using Solterix.SimplexGate.Services;
using Solterix.SimplexGate.Traefik;

namespace GatewayService.Application.Configuration;

public class ConfigManager
{
    private readonly TraefikOptions _traefikOptions;
    private readonly IServer _httpServer;
    private readonly IControllerClientFactory _controllerClientFactory;
    private readonly ILogger<ConfigManager> _logger;
    
    private GatewayConfig? _gatewayConfig;
    public GatewayConfig? GatewayConfig => _gatewayConfig;
    

    public ConfigManager(
        IOptions<TraefikOptions> traefikOptions,
        IServer httpServer,
        IControllerClientFactory controllerClientFactory,
        ILogger<ConfigManager> logger)
    {
        _traefikOptions = traefikOptions.Value;
        _httpServer = httpServer;
        _controllerClientFactory = controllerClientFactory;
        _logger = logger;
    }
    
    public async Task<GatewayConfig> ReloadGatewayConfiguration(CancellationToken cancellationToken = default)
    {
        var version = AppService.Version;
        var operatingSystem = GetOperatingSystem();

        _logger.LogDebug("Waiting for kestrel service ...");
        var appApiPort = await WaitForKestrelService(cancellationToken);
        // The polling loop exits quietly with port 0 when cancellation is seen between delays, so
        // this throw keeps a handshake from going out with ServiceApiPort 0.
        cancellationToken.ThrowIfCancellationRequested();

        var client = _controllerClientFactory.CreateClient();
        var handshakeRequest = new GatewayHandshakeRequest
        {
            Version = version,
            OperatingSystem = operatingSystem,
            TraefikHttpPort = _traefikOptions.HttpPort,
            TraefikHttpsPort = _traefikOptions.HttpsPort,
            TraefikApiPort = _traefikOptions.ApiPort,
            ServiceApiPort = appApiPort
        };
        
        var config = await client.GatewayHandshakeAsync(handshakeRequest);
        // If the handshake throws, this line is skipped and the previously cached config stays in
        // place.
        _gatewayConfig = config;
        
        return _gatewayConfig;
    }

    private string GetOperatingSystem()
    {
        if (OperatingSystem.IsLinux())
            return "Linux";
        if (OperatingSystem.IsWindows())
            return "Windows";
        return "Unknown";
    }

    private async Task<int> WaitForKestrelService(CancellationToken cancellationToken)
    {
        var port = GetHttpServicePort();
        while (port == 0 && !cancellationToken.IsCancellationRequested)
        {
            await Task.Delay(500, cancellationToken);
            port = GetHttpServicePort();
        }

        return port;
    }

    private int GetHttpServicePort()
    {
        var address = _httpServer.Features
            .Get<IServerAddressesFeature>()?
            .Addresses
            .FirstOrDefault(x => x.StartsWith("http://", StringComparison.OrdinalIgnoreCase));

        return KestrelHelper.GetPortFromEndpointUrl(address);
    }
}
