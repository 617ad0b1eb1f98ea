/*
 * One 9-field peer line from WgDump.Parse; the handshake value and the two transfer counters are
 * parsed as long, while the other fields keep their raw text.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities
{
    public class WgDumpPeer
    {
        public required string PublicKey { get; init; }
        public required string PresharedKey { get; init; }
        public required string Endpoint { get; init; }
        public required string AllowedIps { get; init; }
        public required long LatestHandshake { get; init; }
        public required long TransferTx { get; init; }
        public required long TransferRx { get; init; }
        public required string PersistentKeepalive { get; init; }
    }
}
