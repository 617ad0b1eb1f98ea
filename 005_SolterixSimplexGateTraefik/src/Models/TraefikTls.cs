/*
 * Groups an optional certificate list with optional TLS stores keyed by name.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikTls
{
  public List<TraefikCertificate>? Certificates { get; set; }

  public Dictionary<string, TraefikTlsStore>? Stores { get; set; }
}
