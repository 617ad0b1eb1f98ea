/*
 * Forward-auth middleware settings: a required address, a response header list that starts empty,
 * a trust flag and optional TLS.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikForwardAuthMiddleware
{
   public required string Address { get; set; }

   public List<string> AuthResponseHeaders { get; set; } = new();

   public bool TrustForwardHeader { get; set; }

   public TraefikForwardAuthMiddlewareTls? Tls { get; set; }
}
