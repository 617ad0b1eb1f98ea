/*
 * Optional custom request and response header maps, each mapping a header name to one value.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHeadersMiddleware
{
   public Dictionary<string, string>? CustomRequestHeaders { get; set; }

   public Dictionary<string, string>? CustomResponseHeaders { get; set; }
}
