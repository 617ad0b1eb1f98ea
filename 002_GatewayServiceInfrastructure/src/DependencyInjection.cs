/*
 * Registers the frontend connection services as singletons, so one client factory, one
 * connection-state tracker and one gRPC client are shared process-wide, and every resolve of the
 * connection service returns that same client.
 */
using GatewayService.Application.FrontendConnection;
using GatewayService.Infrastructure.FrontendConnection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GatewayService.Infrastructure;

public static class DependencyInjection
{
    public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddSingleton<IGatewayControlServiceClientFactory, GatewayControlServiceClientFactory>();
        services.AddSingleton<IConnectionLifeTime, ConnectionLifeTime>();
        services.AddSingleton<IFrontendConnectionService, FrontendGrpcClient>();

        return services;
    }
}
