using Microsoft.Extensions.Logging;
using Solterix.SimplexGate.WireGuard.Utilities;

namespace Solterix.SimplexGate.WireGuard.Peers;

/// <summary>
/// Peers are kept in a map by public key. It only holds peers added through this instance, not
/// peers already on the interface.
/// </summary>
internal class WireGuardPeersManagerLinux : IWireGuardPeersManager
{
    private readonly ILogger<WireGuardPeersManagerLinux> _logger;
    private readonly Dictionary<string, WireGuardPeer> _peers = new();
        
    public WireGuardPeersManagerLinux(ILogger<WireGuardPeersManagerLinux> logger)
    {
        _logger = logger;
    }

    public List<WireGuardPeer> GetPeers()
    {
        return _peers.Values.ToList();
    }

    public WireGuardPeer? GetPeer(string publicKey)
    {
        if (_peers.TryGetValue(publicKey, out var peer))
        {
            return peer;
        }

        return null;
    }

    /// <summary>
    /// A public key that is already present returns false without running any command. The peer
    /// joins wg0 before its route is added. A failing step throws, the steps after it don't run,
    /// and the peer leaves the map again, so a retry runs them again.
    /// </summary>
    public async Task<bool> AddPeer(WireGuardPeer peer)
    {
        if (_peers.TryAdd(peer.PublicKey, peer))
        {
            try
            {
                await AddWgPeer(peer);
                await AddIpRoute(peer);
            }
            catch
            {
                _peers.Remove(peer.PublicKey);
                throw;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reverses AddPeer: the route is deleted first, then the wg peer. An unknown key returns
    /// false. A failing step throws and leaves the peer in the map.
    /// </summary>
    public async Task<bool> RemovePeer(WireGuardPeer peer)
    {
        if (_peers.Remove(peer.PublicKey))
        {
            try
            {
                await DeleteIpRoute(peer);
                await RemoveWgPeer(peer);
            }
            catch
            {
                _peers[peer.PublicKey] = peer;
                throw;
            }
            return true;
        }

        return false;
    }
        
    /// <summary>
    /// Each helper below logs the tool output and throws on a non-zero exit.
    /// </summary>
    private async Task AddWgPeer(WireGuardPeer peer)
    {
        var result = await WgUtility.AddPeer(peer);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception(
                "Error while add peer to interface");
        }
    }

    private async Task RemoveWgPeer(WireGuardPeer peer)
    {
        var result = await WgUtility.RemovePeer(peer);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);

            throw new Exception(
                "Error while remove peer from interface");
        }
    }
        
    private async Task AddIpRoute(WireGuardPeer peer)
    {
        var result = await IpUtility.AddIpV6Route(peer.Address);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception("Error while add route to wireguard interface");
        }
    }
        
    private async Task DeleteIpRoute(WireGuardPeer peer)
    {
        var result = await IpUtility.DeleteIpV6Route(peer.Address);
        if (result.IsFailed)
        {
            result.WriteToLog(_logger);
            throw new Exception("Error while delete route from wireguard interface");
        }
    }
}
