/*
 * Keeps the Traefik proxy running for the host's lifetime. It ensures the configuration directory
 * exists, starts the proxy with a dashboard route prefix built from the gateway's common name and
 * marks ApplicationState as running. When the stopping token is cancelled, it stops the proxy. A
 * startup failure is stored as the Traefik error and rethrown.
 */
using GatewayService.Application.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Traefik;
using Solterix.SimplexGate.Traefik.Services;

namespace GatewayService.Application.Traefik;

public class TraefikBackgroundService : BackgroundService
{
    private readonly GatewayOptions _gatewayOptions;
    private readonly TraefikOptions _traefikOptions;
    private readonly ApplicationState _applicationState;
    
    private readonly TraefikProxyService _traefikProxyService;
    private readonly ILogger<TraefikBackgroundService> _logger;

    public TraefikBackgroundService(IOptions<GatewayOptions> gatewayOptions, IOptions<TraefikOptions> traefikOptions, ApplicationState applicationState, TraefikProxyService traefikProxyService, ILogger<TraefikBackgroundService> logger)
    {
        _gatewayOptions = gatewayOptions.Value;
        _traefikOptions = traefikOptions.Value;
        _applicationState = applicationState;
        _traefikProxyService = traefikProxyService;
        _logger = logger;
    }
    
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        try
        {
            _logger.LogDebug("Start traefik proxy service ...");
            
            Directory.CreateDirectory(_traefikOptions.ConfigPath);
            
            if(!stoppingToken.IsCancellationRequested)
                await RunTraefik(stoppingToken);

            _logger.LogDebug("Traefik proxy service shutdown");
        }
        catch (Exception e)
        {
            _logger.LogError("Error while start traefik proxy service. {Message}", e.Message);
            _applicationState.SetTraefikError(e.Message);
            // Rethrows after recording, so the exception still ends ExecuteAsync and reaches the
            // host.
            throw;
        }
    }

    private async Task RunTraefik(CancellationToken cancellationToken)
    {
        // Example: CommonName "gw1" gives "/_sxgate/GW1/traefik". A null CommonName throws here,
        // and the catch in ExecuteAsync records it.
        var routePrefix = $"/_sxgate/{_gatewayOptions.CommonName.ToUpper()}/traefik";
        
        _traefikProxyService.Start(routePrefix);
        _applicationState.IsTraefikRunning = true;

        // The delay takes no token, so the token is polled every 100 ms. Shutdown is noticed
        // within about that interval, after which the proxy is stopped and the flag cleared.
        while (!cancellationToken.IsCancellationRequested)
            await Task.Delay(100);
        
        _traefikProxyService.Stop();
        _applicationState.IsTraefikRunning = false;
    }
}
