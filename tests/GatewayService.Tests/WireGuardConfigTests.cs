/*
 * Checks WgDump.Parse on tab-separated dump text, where a five-field line describes an interface
 * and a nine-field line a peer of the named interface. Also checks that it refuses duplicates.
 */
using Solterix.SimplexGate.WireGuard.Utilities;

namespace GatewayService.Tests;

public class WireGuardConfigTests
{
    [Fact]
    public void DumpGivesInterfacesWithTheirPeersAndDropsAPeerBeforeItsInterface()
    {
        // The wg1 peer comes before any wg1 interface line and is dropped, while wg1 itself still
        // appears once its own line arrives.
        var dump = WgDump.Parse(
            "wg1\tPEER0\t(none)\t(none)\tfd00::9/128\t0\t0\t0\toff\n" +
            "wg0\tPRIV0\tPUB0\t51820\toff\n" +
            "wg0\tPEER1\t(none)\t[::1]:51820\tfd00::2/128\t1700000000\t10\t20\t30\n" +
            "wg1\tPRIV1\tPUB1\t51821\toff\n");

        Assert.Equal(["wg0", "wg1"], dump.Keys.Order());
        var peer = Assert.Single(dump["wg0"].Peers).Value;
        // The handshake time and the two transfer counters after the allowed IPs are read as
        // longs.
        Assert.Equal(("fd00::2/128", 1700000000L, 10L, 20L), (peer.AllowedIps, peer.LatestHandshake, peer.TransferTx, peer.TransferRx));
        Assert.Empty(dump["wg1"].Peers);
    }

    [Theory]
    [InlineData("wg0\tPRIV\tPUB\t51820\toff\nwg0\tPRIV\tPUB\t51820\toff", "Duplicated interface name")]
    [InlineData("wg0\tPRIV\tPUB\t51820\toff\nwg0\tK\t(none)\t(none)\tfd00::2/128\t0\t0\t0\toff\nwg0\tK\t(none)\t(none)\tfd00::3/128\t0\t0\t0\toff", "Duplicated public key")]
    public void DumpRefusesDuplicates(string dump, string message)
    {
        // A repeated interface name, or a repeated peer public key under one interface, throws
        // with these messages.
        Assert.Equal(message, Assert.Throws<Exception>(() => WgDump.Parse(dump)).Message);
    }
}
