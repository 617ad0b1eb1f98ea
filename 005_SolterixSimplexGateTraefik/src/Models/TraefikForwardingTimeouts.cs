/*
 * Five optional timeout settings held as plain strings, with no parsing or unit checks in this
 * type.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikForwardingTimeouts
{
   public string? DialTimeout { get; set; }

   public string? ResponseHeaderTimeout { get; set; }

   public string? IdleConnTimeout { get; set; }

   public string? ReadIdleTimeout { get; set; }

   public string? PingTimeout { get; set; }
}
