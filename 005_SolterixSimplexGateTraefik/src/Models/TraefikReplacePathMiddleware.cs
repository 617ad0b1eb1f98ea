/*
 * Replace-path middleware settings holding one required Path string.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikReplacePathMiddleware
{
   public required string Path { get; set; }
}
