/*
 * Adds required Address, ListenPort and PrivateKey settings to the ConfigFile of WireGuardOptions.
 */
namespace Solterix.SimplexGate.WireGuard;

public class WireGuardServerOptions : WireGuardOptions
{
    public required string Address { get; set; }
    public required int ListenPort { get; set; }
    public required string PrivateKey { get; set; }
}
