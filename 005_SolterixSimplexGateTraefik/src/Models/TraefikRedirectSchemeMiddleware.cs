/*
 * Scheme redirect settings: a required scheme, plus an optional port and permanence flag.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikRedirectSchemeMiddleware
{
   public required string Scheme { get; set; }

   public int? Port { get; set; }

   public bool? Permanent { get; set; }
}
