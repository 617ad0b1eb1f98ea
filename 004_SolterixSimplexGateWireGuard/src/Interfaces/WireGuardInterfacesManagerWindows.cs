/*
 * Manages a WireGuard tunnel on Windows as a service installed through wireguard.exe. InterfaceUp
 * installs the service only when no service of the tunnel's name exists, then blocks for up to 60
 * seconds until it reports Running. InterfaceDown uninstalls it only when it exists, so repeated
 * calls in either direction do nothing more. The service name and the name InterfaceExists passes
 * to wg show both come from the configuration file name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ServiceProcess;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Solterix.SimplexGate.WireGuard.Utilities;

namespace Solterix.SimplexGate.WireGuard.Interfaces;

internal class WireGuardInterfacesManagerWindows : IWireGuardInterfacesManager
{
    private readonly ILogger<WireGuardInterfacesManagerWindows> _logger;

    public WireGuardInterfacesManagerWindows(ILogger<WireGuardInterfacesManagerWindows> logger)
    {
        _logger = logger;
    }

    public async Task<bool> InterfaceExists(string configFileName)
    {
        var tunnelName = GetTunnelName(configFileName);
        
        var result = await WgUtility.Show(tunnelName);
        return result.IsSuccess;
    }

    public async Task InterfaceUp(string configFileName)
    {
        _logger.LogDebug("Start WireGuard interface ...");

        // An already installed service is left as it is; it is neither restarted nor checked for
        // Running.
        if (!IsTunnelServiceInstalled(configFileName))
        {
            await InstallTunnelService(configFileName);
        }
        
        _logger.LogInformation("WireGuard interface started");
    }

    public async Task InterfaceDown(string configFileName)
    {
        _logger.LogDebug("Stop WireGuard interface ...");

        if (IsTunnelServiceInstalled(configFileName))
        {
            await UninstallTunnelService(configFileName);
        }
        
        _logger.LogInformation("WireGuard interface stopped");
    }
        
    private string GetTunnelName(string configFileName)
    {
        return Path.GetFileNameWithoutExtension(configFileName);
    }

    private string GetWindowsServiceName(string configFileName)
    {
        // For C:\wg\wg0.conf this gives "WireGuardTunnel$wg0"; the lookup compares ordinally, so
        // case must match.
        return $"WireGuardTunnel${GetTunnelName(configFileName)}";
    }

    private ServiceController? GetTunnelServiceController(string configFileName)
    {
        if (!OperatingSystem.IsWindows())
        {
            throw new InvalidOperationException("IsTunnelServiceInstalled is only supported on windos");
        }
        
        var serviceName = GetWindowsServiceName(configFileName);


        // Each controller that doesn't match is disposed at once; the returned one stays open and
        // the caller owns it, and both callers release it with using. Null means no service has
        // that name.
        foreach (var controller in ServiceController.GetServices())
        {
            if (controller.ServiceName.Equals(serviceName, StringComparison.Ordinal))
            {
                return controller;
            }

            controller.Dispose();
        }

        return null;
    }

    private bool IsTunnelServiceInstalled(string configFileName)
    {
        // The controller is needed only for the null test and is disposed when the method returns.
        using var serviceController = GetTunnelServiceController(configFileName);
        if (serviceController is not null)
        {
            _logger.LogDebug("WireGuard tunnel is installed");
        }
        else
        {
            _logger.LogWarning("WireGuard tunnel is not installed");
        }

        return serviceController is not null;
    }

    private void WaitForTunnelServiceStarted(string configFileName, TimeSpan timeout)
    {
        if (!OperatingSystem.IsWindows())
        {
            throw new InvalidOperationException("IsTunnelServiceInstalled is only supported on windos");
        }
        
        using var serviceController = GetTunnelServiceController(configFileName);
        if (serviceController is null)
        {
            throw new Exception("WireGuard tunnel service is not installed");
        }
            
        // WaitForStatus throws System.ServiceProcess.TimeoutException if Running isn't reached
        // within the timeout.
        serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);
    }

    private async Task InstallTunnelService(string configFileName)
    {
        _logger.LogDebug("Install WireGuard tunnel service ...");
        
        // The full path is passed, so a relative name is resolved against the current directory
        // before wireguard.exe sees it.
        var fileInfo = new FileInfo(configFileName);
        if (!fileInfo.Exists)
        {
            throw new FileNotFoundException($"File not found: {fileInfo.FullName}");
        }
        
        var result = await WindowsWireGuardUtility.InstallTunnelService(fileInfo.FullName);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception("Error while install WireGuard tunnel service");
        }

        _logger.LogDebug("Waiting for WireGuard tunnel service ...");
        // WaitForStatus is synchronous, so this blocks the calling thread until the new service
        // runs or the 60 seconds pass.
        WaitForTunnelServiceStarted(configFileName, TimeSpan.FromSeconds(60));
        
        _logger.LogDebug("WireGuard tunnel service started");
    }

    private async Task UninstallTunnelService(string configFileName)
    {
        _logger.LogDebug("Uninstall WireGuard tunnel service ...");
        
        // Uninstalling takes the tunnel name, such as "wg0", not the file path.
        var tunnelName = GetTunnelName(configFileName);

        var result = await WindowsWireGuardUtility.UninstallTunnelService(tunnelName);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception("Error while uninstall WireGuard tunnel service");
        }
        
        _logger.LogDebug("WireGuard tunnel service uninstalled");
    }
}
