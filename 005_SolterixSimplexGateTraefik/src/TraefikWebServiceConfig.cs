/*
 * Configuration root for routers, services, middlewares and servers transports, filled through
 * builders and written out as YAML. Each Add extension creates its dictionary on first use and
 * stores the builder's Build result under the builder's Name.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikWebServiceConfig : TraefikYamlConfig
{
   public TraefikTls? Tls { get; set; }

   public TraefikHttp Http { get; set; } = new();
}

public static class TraefikWebServiceConfigExtensions
{
   public static void AddRouter(this TraefikWebServiceConfig config, TraefikRouterBuilder builder)
   {
      config.Http.Routers ??= [];
      // Build runs here, so builder validation errors surface from AddRouter. Dictionary.Add
      // throws if the name is already present, here and in the other Add methods.
      config.Http.Routers.Add(builder.Name, builder.Build());
   }

   public static void AddService(this TraefikWebServiceConfig config, TraefikHttpServiceBuilder builder)
   {
      config.Http.Services ??= [];
      config.Http.Services.Add(builder.Name, builder.Build());
   }

   public static void AddMiddleware(this TraefikWebServiceConfig config, TraefikMiddlewareBuilder builder)
   {
      config.Http.Middlewares ??= [];
      config.Http.Middlewares.Add(builder.Name, builder.Build());
   }

   public static void AddServersTransport(this TraefikWebServiceConfig config, TraefikServersTransportBuilder builder)
   {
      config.Http.ServersTransports ??= [];
      config.Http.ServersTransports.Add(builder.Name, builder.Build());
   }
}
