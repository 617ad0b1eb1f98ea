/*
 * Shared URL path prefixes for the gateway API, Traefik API and ACME challenge routes.
 */
namespace Solterix.SimplexGate;

public static class Constants
{
    public const string ApiPathPrefix = "/_sxgate";
    /// <summary>
    /// The {0} placeholder must be filled in by string formatting before use.
    /// </summary>
    public const string TraefikApiPrefix = "/_sxgate/{0}/traefik";
    public const string AcmeChallengePrefix = $"/.well-known/acme-challenge";
}
