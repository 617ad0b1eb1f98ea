/*
 * One backend server: a required URL and an optional preserve-path flag.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpServer
{
   public required string Url { get; set; }

   public bool? PreservePath { get; set; }
}
