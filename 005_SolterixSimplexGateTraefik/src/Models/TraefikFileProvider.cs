/*
 * File provider settings: a directory that is empty by default, with watching on by default.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikFileProvider
{
   public string Directory { get; set; } = String.Empty;

   public bool Watch { get; set; } = true;
}
