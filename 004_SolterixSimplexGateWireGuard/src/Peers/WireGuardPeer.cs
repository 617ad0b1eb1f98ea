namespace Solterix.SimplexGate.WireGuard.Peers;

/// <summary>
/// Address is used both as the peer's wg allowed-ips and as its IPv6 route destination.
/// </summary>
public class WireGuardPeer
{
    /// <summary>
    /// PublicKey
    /// </summary>
    public required string PublicKey { get; init; }
        
    /// <summary>
    /// Clients IP in WireGuard network.
    /// </summary>
    public required string Address { get; init; }
}
