/*
 * Settings for running the proxy: the executable path, entry point ports (80, 443 and 9000 by
 * default), the log level, an access-log flag, the configuration directory and a forward-auth
 * address.
 */
namespace Solterix.SimplexGate.Traefik;

public class TraefikOptions
{
   public required string Executable { get; set; } = string.Empty;

   public int HttpPort { get; set; } = 80;

   public int HttpsPort { get; set; } = 443;

   public int ApiPort { get; set; } = 9000;

   public string LogLevel { get; set; } = "INFO";

   public required string ConfigPath { get; set; } = String.Empty;

   public bool AccessLog { get; set; } = false;

  public required string ForwardAuthAddress { get; set; } = "http://localhost:8443/v2/Auth/TraefikForwardAuth";
}
