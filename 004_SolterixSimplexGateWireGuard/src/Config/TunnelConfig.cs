/*
 * Renders a WireGuard configuration as INI-style text and saves it to a file. The [Interface]
 * section comes first, then one [Peer] section for each entry in Peers, in list order, each
 * preceded by a blank line. Interface keys other than PrivateKey and Address are written only when
 * set, while every peer key is always written. On Linux the file is then limited to owner read and
 * write, since it holds the private key.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Solterix.SimplexGate.WireGuard.Config
{
    public class TunnelConfig
    {
        public InterfaceOptions Interface { get; set; } = new InterfaceOptions();
        public List<PeerOptions> Peers { get; set; } = new List<PeerOptions>();

        public async Task WriteToFile(string fileName)
        {
            var sb = new StringBuilder();

            sb.AppendLine("[Interface]");
            sb.AppendLine($"PrivateKey = {Interface.PrivateKey}");
            sb.AppendLine($"Address = {Interface.Address}");

            if (Interface.ListenPort > 0)
            {
                sb.AppendLine($"ListenPort = {Interface.ListenPort}");
            }

            if (!string.IsNullOrEmpty(Interface.PostUp))
            {
                sb.AppendLine($"PostUp = {Interface.PostUp}");
            }

            if (!string.IsNullOrEmpty(Interface.PostDown))
            {
                sb.AppendLine($"PostDown = {Interface.PostDown}");
            }
            
            foreach (var peer in Peers)
            {
                sb.AppendLine();
                sb.AppendLine("[Peer]");
                sb.AppendLine($"PublicKey = {peer.PublicKey}");
                sb.AppendLine($"Endpoint = {peer.Endpoint}");
                sb.AppendLine($"AllowedIPs = {string.Join(',', peer.AllowedIPs)}");
                sb.AppendLine($"PersistentKeepalive = {peer.PersistentKeepalive}");
            }
                
            await File.WriteAllTextAsync(fileName, sb.ToString());

            if (OperatingSystem.IsLinux())
            {
                // UserRead | UserWrite is mode 0600; on other systems the file keeps its default
                // permissions.
                File.SetUnixFileMode(fileName, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            }
        }
    }
}
