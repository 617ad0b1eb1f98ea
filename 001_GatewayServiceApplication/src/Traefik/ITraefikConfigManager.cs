/*
 * Contract for applying the built-in Traefik configuration and for a cancellable refresh of the
 * Traefik config.
 */
namespace GatewayService.Application.Traefik;

public interface ITraefikConfigManager
{
    Task ApplyBuildInConfiguration();

    Task UpdateTraefikConfig(CancellationToken cancellationToken);
}
