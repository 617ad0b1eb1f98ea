/*
 * YAML-serializable configuration holding only a TLS section, created by default.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikTlsConfig : TraefikYamlConfig
{
   public TraefikTls Tls { get; set; } = new();
}
