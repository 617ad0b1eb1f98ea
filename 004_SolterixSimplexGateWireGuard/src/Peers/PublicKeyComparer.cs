/*
 * Treats two peers as equal when their public keys match under ordinal, case-sensitive comparison;
 * two null peers compare equal, and hashing follows the same ordinal rule.
 */
using System.Diagnostics.CodeAnalysis;

namespace Solterix.SimplexGate.WireGuard.Peers;

public class PublicKeyComparer : EqualityComparer<WireGuardPeer>
{
    public override bool Equals(WireGuardPeer? a, WireGuardPeer? b)
    {
        return string.Equals(a?.PublicKey, b?.PublicKey, StringComparison.Ordinal);
    }

    public override int GetHashCode([DisallowNull] WireGuardPeer obj)
    {
        return StringComparer.Ordinal.GetHashCode(obj.PublicKey);
    }
}
