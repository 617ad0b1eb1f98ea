/*
 * Errors middleware settings: a status list, a target service name and a query string.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikErrorsMiddleware
{
   public required List<string> Status { get; set; }

   public required string Service { get; set; }

   public required string Query { get; set; }
}
