/*
 * One 5-field interface line from WgDump.Parse; all fields stay raw strings, and Parse fills
 * Peers, keyed by public key.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities
{
    public class WgDumpInterface
    {
        public required string PrivateKey { get; init; }
        public required string PublicKey { get; init; }
        public required string ListenPort { get; init; }
        public required string Fwmark { get; init; }
        
        public Dictionary<string, WgDumpPeer> Peers { get; init; } = new();
    }
}
