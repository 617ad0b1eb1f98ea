/*
 * Three per-router flags for access logs, metrics and tracing, all false by default.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpRouterObservability
{
   public bool AccessLogs { get; set; }

   public bool Metrics { get; set; }

   public bool Tracing { get; set; }
}
