/*
 * Lists, finds, adds and removes WireGuard peers, each identified by its public key.
 */
using System.Threading.Tasks;

namespace Solterix.SimplexGate.WireGuard.Peers;

public interface IWireGuardPeersManager
{
    List<WireGuardPeer> GetPeers();

    WireGuardPeer? GetPeer(string publicKey);

    Task<bool> AddPeer(WireGuardPeer peer);

    Task<bool> RemovePeer(WireGuardPeer peer);
}
