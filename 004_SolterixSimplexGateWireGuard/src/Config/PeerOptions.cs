/*
 * Holds one [Peer] section for TunnelConfig; every field is written for each peer, and
 * PersistentKeepalive starts at 30.
 */
using System.Collections.Generic;

namespace Solterix.SimplexGate.WireGuard.Config
{
    public class PeerOptions
    {
        public string PublicKey { get; set; } = string.Empty;
        public string Endpoint { get; set; } = string.Empty;
        public List<string> AllowedIPs { get; set; } = new();
        public int PersistentKeepalive { get; set; } = 30;
    }
}
