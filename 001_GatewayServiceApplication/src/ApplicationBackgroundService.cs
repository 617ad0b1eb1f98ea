/*
 * Runs the gateway's main loop as a hosted service. It first seeds Traefik's built-in
 * configuration. Each cycle then checks the gateway options, pulls the gateway and Traefik
 * configuration from the controller, runs the frontend connection service and pauses for 10
 * seconds. Results are stored in the shared ApplicationState singleton: success sets
 * HasConfiguration, and failure stores a configuration error. The cycle repeats until the stopping
 * token is cancelled.
 */
using GatewayService.Application.Configuration;
using GatewayService.Application.FrontendConnection;
using GatewayService.Application.Traefik;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace GatewayService.Application;

public class ApplicationBackgroundService : BackgroundService
{
    private readonly GatewayOptions _gatewayOptions;
    private readonly ConfigManager _configManager;
    private readonly  ITraefikConfigManager  _traefikConfigManager;
    private readonly ApplicationState _applicationState;
    private readonly IFrontendConnectionService _frontendConnectionService;
    private readonly ILogger<ApplicationBackgroundService> _logger;

    public ApplicationBackgroundService(
        IOptions<GatewayOptions> gatewayOptions,
        ConfigManager configManager,
        ITraefikConfigManager traefikConfigManager,
        ApplicationState applicationState,
        IFrontendConnectionService frontendConnectionService,
        ILogger<ApplicationBackgroundService> logger)
    {
        _gatewayOptions = gatewayOptions.Value;
        _configManager = configManager;
        _traefikConfigManager = traefikConfigManager;
        _applicationState = applicationState;
        _frontendConnectionService = frontendConnectionService;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogDebug("Start application service ...");

        // Runs once, before the loop. It writes config.yaml only when no file exists yet, so
        // Traefik has routes before the controller has answered.
        await _traefikConfigManager.ApplyBuildInConfiguration();
        
        while (!stoppingToken.IsCancellationRequested)
        {
            _logger.LogDebug("====> FetchGatewayConfiguration...");
            await FetchGatewayConfiguration(stoppingToken);

            _logger.LogDebug("====> Start frontend connection...");
            // This also runs when FetchGatewayConfiguration returned early because an option was
            // missing.
            await _frontendConnectionService.ExecuteAsync(stoppingToken);

            try
            {
                // Cancellation makes Task.Delay throw. The empty catch swallows that exception, so
                // the while condition ends the loop instead.
                await Task.Delay(10000, stoppingToken);
            }
            catch
            {
                // Operation canceled
            }
        }
    }


    /// <summary>
    /// Checks ControllerUrl, CommonName and ApiKey in that order and stops at the first empty one,
    /// recording only that message; HasConfiguration keeps its previous value. When all three are
    /// set, it retries the controller request every 10 seconds until one succeeds, so this call can
    /// span a long time.
    /// </summary>
    private async Task FetchGatewayConfiguration(CancellationToken cancellationToken)
    {
        try
        {
            if (string.IsNullOrEmpty(_gatewayOptions.ControllerUrl))
            {
                _logger.LogError("Configuration incomplete: Missing controller url");
                _applicationState.SetConfigurationError("Configuration incomplete: Missing controller url");
                return;
            }

            if (string.IsNullOrEmpty(_gatewayOptions.CommonName))
            {
                _logger.LogError("Configuration incomplete: Missing common name");
                _applicationState.SetConfigurationError("Configuration incomplete: Missing common name");
                return;
            }

            if (string.IsNullOrEmpty(_gatewayOptions.ApiKey))
            {
                _logger.LogError("Configuration incomplete: Missing api key");
                _applicationState.SetConfigurationError("Configuration incomplete: Missing api key");
                return;
            }

            // There is no retry limit: only a success or cancellation ends this loop. Cancellation
            // during the delay surfaces as the OperationCanceledException caught below.
            while (!await RequestConfigurationFromSimplexGateController(cancellationToken))
            {
                await Task.Delay(10000, cancellationToken);
            }
        }
        catch (OperationCanceledException e) when (e.CancellationToken == cancellationToken)
        {
            // Cancellation requested. Just closing the app.
        }
    }

    /// <summary>
    /// Returns true once the gateway configuration has been reloaded and the Traefik step has run.
    /// Any exception from ReloadGatewayConfiguration is logged, stored as a configuration error and
    /// turned into false, which makes the caller retry.
    /// </summary>
    private async Task<bool> RequestConfigurationFromSimplexGateController(CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogDebug("Request vpn configuration ...");

            await _configManager.ReloadGatewayConfiguration(cancellationToken);
            // UpdateTraefikConfig catches and logs its own errors, so a failed Traefik update
            // still lets this method return true.
            await _traefikConfigManager.UpdateTraefikConfig(cancellationToken);
            
            _logger.LogInformation("Configuration successfully received.");
            // Setting this to true also clears LastConfigurationError.
            _applicationState.HasConfiguration = true;
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError("Error while requesting configuration from SimplexGate controller service. {Message}", e.Message);
            _applicationState.SetConfigurationError($"Error while requesting configuration from SimplexGate controller service. {e.Message}");
            return false;
        }
    }
}
