/*
 * Binds WireGuardOptions to the "WireGuard" configuration section and calls the WireGuard
 * library's registration overload that takes no configuration. It then registers
 * WireGuardSetupService as a singleton.
 */
using GatewayService.Application.WireGuard.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Solterix.SimplexGate.WireGuard;

namespace GatewayService.Application.WireGuard;

public static class DependencyInjection
{
    public static IServiceCollection UseWireGuard(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<WireGuardOptions>(configuration.GetSection("WireGuard"));
        services.UseWireGuard();
        services
            .AddSingleton<WireGuardSetupService>();

        return services;
    }
}
