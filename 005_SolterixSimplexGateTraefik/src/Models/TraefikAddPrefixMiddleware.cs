/*
 * Holds a single required Prefix string for an add-prefix middleware entry.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikAddPrefixMiddleware
{
   public required string Prefix { get; set; }
}
