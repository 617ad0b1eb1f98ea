/*
 * Holds a regex pattern and its replacement string, both required when the object is created.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikReplacePathRegexMiddleware
{
  public required string Regex { get; set; }

  public required string Replacement { get; set; }
}
