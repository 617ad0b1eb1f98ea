/*
 * Has no members; TraefikRouterBuilder.UseTls sets an instance, so its presence, not its content,
 * matters.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikHttpRouterTls
{
}
