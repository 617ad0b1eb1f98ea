/*
 * HTTP section of the configuration: named middlewares, routers, services and servers transports.
 * Each dictionary stays null until the first entry is added through the TraefikWebServiceConfig
 * extensions.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttp
{
   public Dictionary<string, TraefikMiddleware>? Middlewares { get; set; }

   public Dictionary<string, TraefikHttpRouter>? Routers { get; set; }

   public Dictionary<string, TraefikHttpService>? Services { get; set; }

   public Dictionary<string, TraefikServersTransport>? ServersTransports { get; set; }
}
