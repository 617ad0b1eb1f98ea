/*
 * Describes a TLS store whose only setting is an optional default certificate.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikTlsStore
{
  public TraefikCertificate? DefaultCertificate { get; set; }
}
