/*
 * An HTTP service holding a load balancer that is created by default.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpService
{
   public TraefikHttpLoadBalancer LoadBalancer { get; set; } = new();
}
