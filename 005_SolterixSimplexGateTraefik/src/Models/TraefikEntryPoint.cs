/*
 * One entry point, described only by its required Address string.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikEntryPoint
{
   public required string Address { get; set; }
}
