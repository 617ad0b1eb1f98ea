/*
 * Registers the application layer. It binds GatewayOptions to the "Gateway" configuration section
 * and lets MediatR find notification handlers in this assembly. It also adds the controller client
 * factory, ConfigManager, the WireGuard and Traefik services, the web services manager and
 * ApplicationState as singletons, plus the main hosted service.
 */
using System.Reflection;
using GatewayService.Application.Configuration;
using GatewayService.Application.Traefik;
using GatewayService.Application.WebServices.Services;
using GatewayService.Application.WireGuard;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GatewayService.Application;

public static class DependencyInjection
{
    public static IServiceCollection AddApplication(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<GatewayOptions>(configuration.GetSection("Gateway"));
        services.AddMediatR(cfg =>
        {
            cfg.RegisterServicesFromAssembly(Assembly.GetExecutingAssembly());
        });

        services.AddSingleton<IControllerClientFactory, ControllerClientFactory>();

        services.AddSingleton<ConfigManager>();
        // UseTraefik registers TraefikBackgroundService before ApplicationBackgroundService is
        // added below, so the host starts the Traefik hosted service first.
        services
            .UseWireGuard(configuration)
            .UseTraefik(configuration);

        services
            .AddSingleton<IWebServicesManager, WebServicesManager>();
        
        services.AddSingleton<ApplicationState>();
        
        services.AddHostedService<ApplicationBackgroundService>();

        return services;
    }
}
