/*
 * Exercises the WireGuard managers registered by UseWireGuard: bringing an interface up from a
 * config file, adding and removing a peer, and making keys. The peer manager keeps its own list of
 * peers next to the live interface. After the interface goes down, that list still holds the peer
 * that the failing removal could not take away.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Solterix.SimplexGate.WireGuard;
using Solterix.SimplexGate.WireGuard.Config;
using Solterix.SimplexGate.WireGuard.Interfaces;
using Solterix.SimplexGate.WireGuard.Peers;
using Solterix.SimplexGate.WireGuard.Utilities;

namespace GatewayService.Tests;

/// <summary>
/// xUnit runs the tests of one collection in sequence and builds a new instance for each test, so
/// StandIns.Use is called again before every test.
/// </summary>
[Collection(StandIns.Collection)]
public class WireGuardStandInTests
{
    public WireGuardStandInTests() => StandIns.Use();

    [Fact]
    public async Task APeerAndItsRouteAreAddedToTheUpInterfaceAndRemovedAgainAndAFailedStepLeavesThePeerWhereItWas()
    {
        var services = new ServiceCollection().AddLogging().UseWireGuard().BuildServiceProvider();
        var interfaces = services.GetRequiredService<IWireGuardInterfacesManager>();
        var peers = services.GetRequiredService<IWireGuardPeersManager>();
        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "wg0.conf");
        await new TunnelConfig { Interface = { PrivateKey = WgUtility.GeneratePrivateKey(), Address = "fd00:5::1/64" } }.WriteToFile(file);
        var peer = new WireGuardPeer { PublicKey = WgUtility.GetPublicKey(WgUtility.GeneratePrivateKey()), Address = "fd00:5::9/128" };

        // Adding a peer while no interface is up throws rather than returning false.
        await Assert.ThrowsAsync<Exception>(() => peers.AddPeer(peer));
        await interfaces.InterfaceUp(file);
        try
        {
            Assert.True(await interfaces.InterfaceExists(file));
            Assert.True(await peers.AddPeer(peer));
            // A second add of the same key returns false instead of throwing.
            Assert.False(await peers.AddPeer(peer));
            // The parsed dump shows the peer's address as its allowed IP on wg0, the name taken
            // from the config file.
            Assert.Equal("fd00:5::9/128", WgDump.Parse((await WgUtility.Dump()).StandardOutput)["wg0"].Peers[peer.PublicKey].AllowedIps);

            Assert.True(await peers.RemovePeer(peer));
            Assert.Empty(WgDump.Parse((await WgUtility.Dump()).StandardOutput)["wg0"].Peers);
            // Added again so the peer is still present when the interface goes down.
            Assert.True(await peers.AddPeer(peer));
        }
        finally
        {
            // The finally block brings the interface down even when an assertion fails, so later
            // tests do not find it up.
            await interfaces.InterfaceDown(file);
        }

        // With the interface gone, removal throws, and GetPeers still lists the peer.
        await Assert.ThrowsAsync<Exception>(() => peers.RemovePeer(peer));
        Assert.Equal([peer], peers.GetPeers());
        Assert.False(await interfaces.InterfaceExists(file));
        // Bringing down an interface that no longer exists also throws.
        await Assert.ThrowsAsync<Exception>(() => interfaces.InterfaceDown(file));
    }

    [Fact]
    public void MakesAKeyPair()
    {
        var privateKey = WgUtility.GeneratePrivateKey();
        var publicKey = WgUtility.GetPublicKey(privateKey);

        // Both keys decode to 32 bytes, and the public key comes out the same each time it is
        // derived from the same private key.
        Assert.Equal(32, Convert.FromBase64String(privateKey).Length);
        Assert.Equal(32, Convert.FromBase64String(publicKey).Length);
        Assert.NotEqual(privateKey, publicKey);
        Assert.Equal(publicKey, WgUtility.GetPublicKey(privateKey));
    }
}
