/*
 * Builds wg commands and runs them through ProcessHelper. Show, AddPeer, RemovePeer and Dump
 * return the ProcessResult unchecked for the caller to judge. The key functions run synchronously,
 * throw when wg exits non-zero and return its trimmed standard output.
 */
using System.Threading.Tasks;
using Solterix.SimplexGate.WireGuard.Peers;

namespace Solterix.SimplexGate.WireGuard.Utilities;

public static class WgUtility
{
    public static Task<ProcessResult> Show(string tunnelName)
    {
        return ProcessHelper.ExecuteAsync("wg", $"show {ProcessHelper.QuoteArgument(tunnelName)}");
    }

    public static Task<ProcessResult> AddPeer(WireGuardPeer peer)
    {
        // The interface is fixed to wg0, the same device IpUtility routes to by default, and the
        // peer's single address becomes its allowed IPs.
        return ProcessHelper.ExecuteAsync(
            "wg",
            $"set wg0 peer {ProcessHelper.QuoteArgument(peer.PublicKey)} allowed-ips {ProcessHelper.QuoteArgument(peer.Address)}");
    }

    public static Task<ProcessResult> RemovePeer(WireGuardPeer peer)
    {
        return ProcessHelper.ExecuteAsync(
            "wg",
            $"set wg0 peer {ProcessHelper.QuoteArgument(peer.PublicKey)} remove");
    }

    public static Task<ProcessResult> Dump()
    {
        return ProcessHelper.ExecuteAsync("wg", "show all dump");
    }

    public static string GeneratePrivateKey()
    {
        return Execute("genkey").Trim();
    }

    public static string GeneratePresharedKey()
    {
        return Execute("genpsk").Trim();
    }

    public static string GetPublicKey(string privateKey)
    {
        // The private key goes in on stdin instead of as an argument.
        return Execute("pubkey", privateKey).Trim();
    }

    private static string Execute(string arguments, string? input = null)
    {
        var result = ProcessHelper.Execute("wg", arguments, input);
        if (result.IsFailed)
        {
            throw new Exception($"wireguard cli finished with exit code: {result.ExitCode}");
        }

        return result.StandardOutput;
    }
}
