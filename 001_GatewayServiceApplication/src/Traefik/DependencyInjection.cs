/*
 * Binds TraefikOptions to the "Traefik" configuration section. It registers the Traefik config
 * manager, one shared TraefikProxyService, and the hosted service that starts and stops that
 * proxy.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Solterix.SimplexGate.Traefik;
using Solterix.SimplexGate.Traefik.Services;

namespace GatewayService.Application.Traefik;

public static class DependencyInjection
{
    public static IServiceCollection UseTraefik(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<TraefikOptions>(configuration.GetSection("Traefik"));

        services.AddSingleton<ITraefikConfigManager, TraefikConfigManager>();
        services.AddSingleton<TraefikProxyService>();
        services.AddHostedService<TraefikBackgroundService>();
        
        return services;
    }
}
