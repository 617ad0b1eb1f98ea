/*
 * Holds per-transport flags for skipping certificate verification and disabling HTTP/2, plus
 * optional forwarding timeouts.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikServersTransport
{
  public bool InsecureSkipVerify { get; set; }

  public bool DisableHTTP2 { get; set; }

  public TraefikForwardingTimeouts? ForwardingTimeouts { get; set; }
}
