/*
 * Load balancer settings: an optional host-header flag, an optional transport name and a server
 * list that starts empty.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpLoadBalancer
{
   public bool? PassHostHeader { get; set; }

   public string? ServersTransport { get; set; }

   public List<TraefikHttpServer> Servers { get; set; } = new();
}
