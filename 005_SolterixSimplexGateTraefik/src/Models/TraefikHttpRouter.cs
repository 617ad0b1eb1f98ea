/*
 * Router definition in which only Rule is required; entry points, middlewares, priority, service,
 * TLS and observability are optional and dropped from the YAML when null.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpRouter
{
   public List<string>? EntryPoints { get; set; }

   public List<string>? Middlewares { get; set; }

   public required string Rule { get; set; }

   public int? Priority { get; set; }

   public string? Service { get; set; }

   public TraefikHttpRouterTls? Tls { get; set; }

   public TraefikHttpRouterObservability? Observability { get; set; }
}
