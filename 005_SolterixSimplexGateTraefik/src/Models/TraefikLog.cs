/*
 * Log settings holding a level string that defaults to DEBUG.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikLog
{
   public string Level { get; set; } = "DEBUG";
}
