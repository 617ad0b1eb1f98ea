/*
 * Maintains Traefik's main dynamic file, config.yaml in the configured directory. The built-in
 * configuration seeds the file when it is absent, and each controller update overwrites it with
 * the controller's YAML text. The controller client is created once in the constructor and reused.
 */
using GatewayService.Application.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Clients.ControllerService;
using Solterix.SimplexGate.Traefik;

namespace GatewayService.Application.Traefik;

internal class TraefikConfigManager : ITraefikConfigManager
{
    private readonly GatewayOptions _gatewayOptions;
    private readonly TraefikOptions _traefikOptions;
    private readonly IControllerServiceClient _client;
    private readonly ILogger<TraefikConfigManager> _logger;

    public TraefikConfigManager(
        IOptions<GatewayOptions> gatewayOptions,
        IOptions<TraefikOptions> traefikOptions,
        IControllerClientFactory controllerClientFactory,
        ILogger<TraefikConfigManager> logger)
    {
        _gatewayOptions = gatewayOptions.Value;
        _traefikOptions = traefikOptions.Value;
        _client = controllerClientFactory.CreateClient();
        _logger = logger;
        
        // Creating the directory here lets the writes below succeed even before
        // TraefikBackgroundService has run.
        Directory.CreateDirectory(_traefikOptions.ConfigPath);
    }

    /// <summary>
    /// Writes only when config.yaml is missing, so a file from an earlier controller update
    /// survives a restart unchanged.
    /// </summary>
    public async Task ApplyBuildInConfiguration()
    {
        var fileName = Path.Combine(_traefikOptions.ConfigPath, "config.yaml");
        if (!File.Exists(fileName))
        {
            _logger.LogDebug("Save build-in configuration for traefik ...");
            await File.WriteAllTextAsync(fileName, TraefikBuildInConfig.GetBuildInConfig(_gatewayOptions.CommonName));
        }
    }

    /// <summary>
    /// Overwrites config.yaml with the controller's text as received. Every exception, including
    /// cancellation, is logged and not rethrown, so the method completes normally either way. If
    /// the request itself fails, the previous file stays in place.
    /// </summary>
    public async Task UpdateTraefikConfig(CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogDebug("Request traefik configuration from controller ...");
            var config = await _client.GetGatewayTraefikConfigAsync(cancellationToken);
            
            await File.WriteAllTextAsync(Path.Combine(_traefikOptions.ConfigPath, "config.yaml"), config);
            _logger.LogInformation("Traefik configuration successfully updated");
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while update traefik configuration: {Message}", e.Message);
        }
    }


}
