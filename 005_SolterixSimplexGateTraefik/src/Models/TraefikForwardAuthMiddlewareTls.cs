/*
 * Optional CA, certificate, key and skip-verify settings; null values are left out when serialized
 * to YAML.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikForwardAuthMiddlewareTls
{
   public string? Ca { get; set; }

   public string? Cert { get; set; }

   public string? Key { get; set; }

   public bool? InsecureSkipVerify { get; set; }
}
