/*
 * Rebuilds the local WireGuard tunnel file from the controller's gateway configuration and reports
 * whether the file content changed. It hashes the file and reloads the configuration through the
 * shared ConfigManager. It then writes an interface with the gateway key and address plus one
 * frontend peer, and compares hashes before and after the write.
 */
using System.Security.Cryptography.X509Certificates;
using GatewayService.Application.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Hash;
using Solterix.SimplexGate.WireGuard;
using Solterix.SimplexGate.WireGuard.Config;

namespace GatewayService.Application.WireGuard.Services;

public class WireGuardSetupService
{
    private readonly WireGuardOptions _vpnOptions;
    private readonly ConfigManager _configurationManager;
    private readonly ILogger<WireGuardSetupService> _logger;

    public WireGuardSetupService(IOptions<WireGuardOptions> vpnOptions, ConfigManager configurationManager, ILogger<WireGuardSetupService> logger)
    {
        _vpnOptions = vpnOptions.Value;
        _configurationManager = configurationManager;
        _logger = logger;
    }

    /// <summary>
    /// Returns true only when the file's SHA-256 differs before and after the write. Errors from
    /// the reload, and the missing-configuration exception, reach the caller before anything is
    /// written.
    /// </summary>
    public async Task<bool> UpdateWireGuardConfig(CancellationToken cancellationToken = default)
    {
        // Taken before the reload so the comparison covers just this write. A missing file is
        // hashed like an empty one, so a first write with content counts as a change.
        var currentHash = GetConfigHash();
        
        await _configurationManager.ReloadGatewayConfiguration(cancellationToken);

        var vpnConfiguration = _configurationManager.GatewayConfig?.VpnConfig;
        // Thrown when the reload left GatewayConfig or its VpnConfig null.
        if (vpnConfiguration is null)
            throw new InvalidOperationException("Vpn config was not initialized");
        
        var tunnelConfig = new TunnelConfig
        {
            Interface = new InterfaceOptions
            {
                PrivateKey = vpnConfiguration.GatewayPrivateKey,
                Address = vpnConfiguration.GatewayAddress,
            },
            Peers =
            [
                new PeerOptions
                {
                    // There is exactly one peer, the frontend; its allowed IPs are copied into a
                    // new list.
                    PublicKey = vpnConfiguration.FrontendPublicKey,
                    Endpoint = vpnConfiguration.FrontendEndpoint,
                    AllowedIPs = vpnConfiguration.FrontendAllowedIps.ToList()
                }
            ]
        };

        // The parent directory is created first so the write does not fail when it is absent.
        var file = new FileInfo(_vpnOptions.ConfigFile);
        // Check if directory of file exists, if not create it
        if(!file.Directory!.Exists)
            file.Directory.Create();
        
        await tunnelConfig.WriteToFile(_vpnOptions.ConfigFile);

        var newHash = GetConfigHash();
        var hasChanged = !currentHash.Equals(newHash, StringComparison.Ordinal);
        if(hasChanged)
            _logger.LogInformation("New vpn configuration detected: {FileName}", _vpnOptions.ConfigFile);
        else
            _logger.LogDebug("Vpn configuration has not been changed: {FileName}", _vpnOptions.ConfigFile);
        
        return hasChanged;
    }

    private string GetConfigHash()
        => File.Exists(_vpnOptions.ConfigFile) ? Sha256.FromFile(_vpnOptions.ConfigFile) : Sha256.FromString(string.Empty);
}
