/*
 * Configuration root with optional TLS and a read-only, pre-created HTTP section, serializable
 * through TraefikYamlConfig.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikConfig : TraefikYamlConfig
{
   public TraefikTls? Tls { get; set; }

   public TraefikHttp Http { get; } = new();
}
