/*
 * Regex redirect settings: a required pattern and replacement, plus an optional permanence flag.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikRedirectRegexMiddleware
{
   public required string Regex { get; set; }
   public required string Replacement { get; set; }
   public bool? Permanent { get; set; }
}
