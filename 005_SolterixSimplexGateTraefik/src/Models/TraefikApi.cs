/*
 * Two flags, Insecure and Dashboard, making up an API settings section.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikApi
{
   public bool Insecure { get; set; }

   public bool Dashboard { get; set; }
}
