/*
 * Keeps the gateway connected to the frontend until the stopping token fires. Each pass of the
 * loop brings the VPN interface in line with the latest configuration, opens a control stream and
 * blocks until it ends. It then reports the outcome to the connection tracker and waits out the
 * backoff. Reconnect cancels only the current stream, through a token source linked to the
 * stopping token, and the VPN interface is taken down on exit.
 */
using GatewayService.Application.Configuration;
using GatewayService.Application.FrontendConnection;
using GatewayService.Application.WireGuard.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.WireGuard;
using Solterix.SimplexGate.WireGuard.Interfaces;

namespace GatewayService.Infrastructure.FrontendConnection;

internal class FrontendGrpcClient : IFrontendConnectionService
{
    private readonly WireGuardOptions _vpnOptions;

    private readonly ConfigManager _gatewayConfigurationManager;
    private readonly IServiceProvider _serviceProvider;
    private readonly WireGuardSetupService _wireGuardSetupService;
    private readonly IWireGuardInterfacesManager _wireGuardInterfacesManager;
    private readonly IGatewayControlServiceClientFactory _gatewayControlServiceClientFactory;
    private readonly IConnectionLifeTime _connectionLifeTime;
    private readonly ILogger<FrontendGrpcClient> _logger;

    private CancellationTokenSource? _disconnectCancelationTokenSource;

    public FrontendGrpcClient(
        IOptions<WireGuardOptions> vpnOptions,
        ConfigManager gatewayConfigurationManager,
        IServiceProvider serviceProvider,
        WireGuardSetupService wireGuardSetupService,
        IWireGuardInterfacesManager wireGuardInterfacesManager,
        IGatewayControlServiceClientFactory gatewayControlServiceClientFactory,
        IConnectionLifeTime connectionLifeTime,
        ILogger<FrontendGrpcClient> logger)
    {
        _vpnOptions = vpnOptions.Value;
        _gatewayConfigurationManager = gatewayConfigurationManager;
        _serviceProvider = serviceProvider;
        _wireGuardSetupService = wireGuardSetupService;
        _wireGuardInterfacesManager = wireGuardInterfacesManager;
        _gatewayControlServiceClientFactory = gatewayControlServiceClientFactory;
        _connectionLifeTime = connectionLifeTime;
        _logger = logger;
    }

    public async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Without a gateway configuration the loop never starts and the VPN interface is left
        // untouched.
        if (_gatewayConfigurationManager.GatewayConfig == null)
        {
            _logger.LogError("No gateway configuration!");

            return;
        }

        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                await RefreshWireGuardConfig(stoppingToken);

                await ConnectFrontendService(stoppingToken);

                // Reached when the stream closes without error; failures, including unknown
                // messages, go to the catches below, so every pass records a disconnect before
                // waiting.
                await _connectionLifeTime.SetDisconnected(null);
            }
            catch (Grpc.Core.RpcException grpcEx)
            {
                await _connectionLifeTime.SetDisconnected(grpcEx);
            }
            catch (Exception ex)
            {
                await _connectionLifeTime.SetDisconnected(ex);
            }

            // Returns immediately once stopping is requested, so the loop condition then ends the
            // loop.
            await _connectionLifeTime.WaitForRetry(stoppingToken);
        }
        
        await _wireGuardInterfacesManager.InterfaceDown(_vpnOptions.ConfigFile);
    }

    public void Reconnect()
    {
        _logger.LogDebug("gRPC reconnect was requested");

        // The source is null before the first connection attempt, and the request then does
        // nothing.
        _disconnectCancelationTokenSource?.Cancel();
    }

    private async Task RefreshWireGuardConfig(CancellationToken cancellationToken)
    {
        string configFileName = _vpnOptions.ConfigFile;

        bool configUpdated = await _wireGuardSetupService.UpdateWireGuardConfig(cancellationToken);

        bool wgInterfaceExists = await _wireGuardInterfacesManager.InterfaceExists(configFileName);

        // If the config is unchanged and the interface exists, nothing happens. A changed config
        // with an existing interface restarts it, and a missing interface is brought up either
        // way.
        if (!configUpdated && wgInterfaceExists)
        {
            return;
        }

        if (wgInterfaceExists)
        {
            await _wireGuardInterfacesManager.InterfaceDown(configFileName);
        }

        await _wireGuardInterfacesManager.InterfaceUp(configFileName);
    }

    private async Task ConnectFrontendService(CancellationToken cancellationToken)
    {
        // The previous source is disposed before being replaced. Linking keeps the stopping token
        // able to end the stream, while Reconnect cancels only this attempt.
        _disconnectCancelationTokenSource?.Dispose();
        _disconnectCancelationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        _logger.LogDebug("Trying to connect to the SimplexGate Frontend service ...");

        // A new client is created for each attempt, but the factory reuses one HttpClient.
        var client = _gatewayControlServiceClientFactory.CreateClient();

        var handler = new ControlMessageHandler(_serviceProvider, client, _connectionLifeTime, _logger);

        await handler.ExecuteAsync(_disconnectCancelationTokenSource.Token);
    }
}
