/*
 * Manages a WireGuard interface on Linux by running wg and wg-quick. Up and Down pass the
 * configuration path to wg-quick, log the command's output and throw when it exits non-zero.
 * InterfaceExists instead asks wg show about the interface named after the file and turns the exit
 * code into a boolean.
 */
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Solterix.SimplexGate.WireGuard.Utilities;

namespace Solterix.SimplexGate.WireGuard.Interfaces;

internal class WireGuardInterfacesManagerLinux : IWireGuardInterfacesManager
{
    private readonly ILogger<WireGuardInterfacesManagerLinux> _logger;

    public WireGuardInterfacesManagerLinux(ILogger<WireGuardInterfacesManagerLinux> logger)
    {
        _logger = logger;
    }

    public async Task<bool> InterfaceExists(string configFileName)
    {
        var interfaceName = GetInterfaceName(configFileName);

        var result = await WgUtility.Show(interfaceName);
        return result.IsSuccess;
    }
        
    public async Task InterfaceUp(string configFileName)
    {
        var result = await WgQuickUtility.Up(configFileName);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception("Error while setup WireGuard interface");
        }
    }

    public async Task InterfaceDown(string configFileName)
    {
        var result = await WgQuickUtility.Down(configFileName);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception("Error while shutdown WireGuard interface");
        }
    }

    /// <summary>
    /// The directory and extension are dropped, so "/etc/wireguard/wg0.conf" gives "wg0".
    /// </summary>
    private string GetInterfaceName(string configFileName)
    {
        return Path.GetFileNameWithoutExtension(configFileName);
    }
}
