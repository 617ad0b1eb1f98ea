/*
 * Wraps a named middleware dictionary that starts out empty rather than null.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpMiddlewares
{
   public Dictionary<string, TraefikMiddleware> Middlewares { get; set; } = new();
}
