/*
 * Providers section containing a file provider that is created by default.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikProviders
{
   public TraefikFileProvider File { get; set; } = new();
}
