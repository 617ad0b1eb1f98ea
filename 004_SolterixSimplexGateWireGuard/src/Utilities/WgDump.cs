/*
 * Parses tab-separated WireGuard dump text into a map from interface name to WgDumpInterface. Each
 * line is trimmed and split on tabs: 5 fields create an interface, 9 fields add a peer to the
 * interface named in the first field, and any other count, such as a blank line, is ignored. An
 * interface line must come before its peer lines.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities
{
    public class WgDump : Dictionary<string, WgDumpInterface>
    {
        public static WgDump Parse(string dump)
        {
            var wgDump = new WgDump();

            foreach (var data in dump.Split('\n'))
            {
                // Trimming also removes a trailing '\r', so CRLF text splits the same way.
                var values = data.Trim().Split('\t');

                if (values.Length == 5)
                {
                    var interfaceName = values[0];

                    var wgDumpInterface = new WgDumpInterface
                    {
                        PrivateKey = values[1],
                        PublicKey = values[2],
                        ListenPort = values[3],
                        Fwmark = values[4]
                    };

                    // A repeated interface name throws instead of replacing the earlier entry.
                    if (wgDump.ContainsKey(interfaceName))
                    {
                        throw new Exception("Duplicated interface name");
                    }
                    
                    wgDump.Add(interfaceName, wgDumpInterface);
                }

                if (values.Length == 9)
                {
                    var interfaceName = values[0];

                    // Fields 5 to 7 go through long.Parse, which throws FormatException on
                    // non-numeric text and ends the whole parse.
                    var wgDumpPeer = new WgDumpPeer
                    {
                        PublicKey = values[1],
                        PresharedKey = values[2],
                        Endpoint = values[3],
                        AllowedIps = values[4],
                        LatestHandshake = long.Parse(values[5]),
                        TransferTx = long.Parse(values[6]),
                        TransferRx = long.Parse(values[7]),
                        PersistentKeepalive = values[8]
                    };

                    // A peer whose interface hasn't been seen yet is dropped without error.
                    if (wgDump.TryGetValue(interfaceName, out var wgDumpInterface))
                    {
                        if (wgDumpInterface.Peers.ContainsKey(wgDumpPeer.PublicKey))
                        {
                            throw new Exception("Duplicated public key");
                        }

                        wgDumpInterface.Peers.Add(wgDumpPeer.PublicKey, wgDumpPeer);
                    }
                }
            }

            return wgDump;
        }
    }
}
