/*
 * Handles peer calls on Windows by logging only: each call writes a warning, GetPeers returns a
 * new empty list and GetPeer null, and AddPeer and RemovePeer complete with true without running a
 * command or keeping any state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Solterix.SimplexGate.WireGuard.Interfaces;

namespace Solterix.SimplexGate.WireGuard.Peers;

internal class WireGuardPeersManagerWindows : IWireGuardPeersManager
{
    private readonly ILogger<WireGuardPeersManagerWindows> _logger;


    public WireGuardPeersManagerWindows(ILogger<WireGuardPeersManagerWindows> logger)
    {
        _logger = logger;
    }

    public List<WireGuardPeer> GetPeers()
    {
        _logger.LogWarning("GetPeers => WireGuard Server is not supported on windows!");
        return new List<WireGuardPeer>();
    }

    public WireGuardPeer? GetPeer(string publicKey)
    {
        _logger.LogWarning("GetPeers => WireGuard Server is not supported on windows!");
        return null;
    }

    public Task<bool> AddPeer(WireGuardPeer peer)
    {
        _logger.LogWarning("AddPeer => WireGuard Server is not supported on windows!");
        // The @ in {@Peer} asks structured logging providers that support it to record the peer's
        // properties instead of its ToString text.
        _logger.LogWarning("{@Peer}", peer);
        return Task.FromResult(true);
    }

    public Task<bool> RemovePeer(WireGuardPeer peer)
    {
        _logger.LogWarning("RemovePeer => WireGuard Server is not supported on windows!");
        _logger.LogWarning("{@Peer}", peer);

        return Task.FromResult(true);
    }
}
