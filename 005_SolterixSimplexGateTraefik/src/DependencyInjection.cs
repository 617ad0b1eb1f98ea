/*
 * Registers TraefikProxyService as a singleton, so one container shares one proxy process and its
 * state.
 */
using Microsoft.Extensions.DependencyInjection;
using Solterix.SimplexGate.Traefik.Services;

namespace Solterix.SimplexGate.Traefik;

public static class DependencyInjection
{
   public static IServiceCollection AddTraefikProxyService(this IServiceCollection services)
   {
      services.AddSingleton<TraefikProxyService>();

      return services;
   }
}
