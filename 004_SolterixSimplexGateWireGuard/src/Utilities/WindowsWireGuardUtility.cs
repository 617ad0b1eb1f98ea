/*
 * Runs wireguard.exe to install a tunnel service from a configuration path or uninstall one by
 * tunnel name, returning the result unchecked.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities;

public static class WindowsWireGuardUtility
{
    public static Task<ProcessResult> InstallTunnelService(string configFileName)
    {
        return ProcessHelper.ExecuteAsync(
            "wireguard.exe",
            $"/installtunnelservice {ProcessHelper.QuoteArgument(configFileName)}");
    }

    public static Task<ProcessResult> UninstallTunnelService(string tunnelName)
    {
        return ProcessHelper.ExecuteAsync(
            "wireguard.exe",
            $"/uninstalltunnelservice {ProcessHelper.QuoteArgument(tunnelName)}");
    }
}
