/*
 * Certificate and key file paths, plus optional store names, for one certificate.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikCertificate
{
   public required string CertFile { get; set; }

   public required string KeyFile { get; set; }

   public List<string>? Stores { get; set; }
}
