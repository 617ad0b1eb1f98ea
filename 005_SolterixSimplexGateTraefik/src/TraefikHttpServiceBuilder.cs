/*
 * Collects backend servers and load balancer options under a service name, and Build turns them
 * into a TraefikHttpService. AddService in TraefikWebServiceConfig stores the result under Name.
 * Each setter returns the builder, so calls can be chained.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikHttpServiceBuilder
{
   public string Name { get; }

   private readonly List<TraefikHttpServer> _servers = new();

   private bool? _passHostHeader;

   private string? _serversTransport;

   public TraefikHttpServiceBuilder(string name)
   {
      this.Name = name;
   }

   public TraefikHttpServiceBuilder AddServer(string url, bool? preservePath = null)
   {
      _servers.Add(new TraefikHttpServer
      {
         Url = url,
         PreservePath = preservePath
      });

      return this;
   }

   public TraefikHttpServiceBuilder SetPassHostHeader(bool passHostHeader)
   {
      _passHostHeader = passHostHeader;

      return this;
   }

   public TraefikHttpServiceBuilder WithServersTransport(string serversTransport)
   {
      _serversTransport = serversTransport;

      return this;
   }

   public TraefikHttpService Build()
   {
      // A service with no servers is rejected, so Build throws until AddServer has run at least
      // once.
      if (_servers.Count == 0)
      {
         throw new Exception("At least one server is required");
      }

      // Unset options stay null and are left out of the YAML. The server list is handed over
      // itself rather than copied, so servers added after Build also appear in the built service.
      return new TraefikHttpService
      {
         LoadBalancer = new TraefikHttpLoadBalancer
         {
            PassHostHeader = _passHostHeader,
            ServersTransport = _serversTransport,
            Servers = _servers,
         }
      };
   }
}
