/*
 * Registers the Linux or Windows implementations of the interface and peer managers as singletons,
 * chosen by the running operating system. Any other system throws here, at registration time,
 * before any service is resolved.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Solterix.SimplexGate.WireGuard.Interfaces;
using Solterix.SimplexGate.WireGuard.Peers;

namespace Solterix.SimplexGate.WireGuard;

public static class DependencyInjection
{
    public static IServiceCollection UseWireGuard(this IServiceCollection services)
    {
        if (OperatingSystem.IsLinux())
        {
            services.AddSingleton<IWireGuardInterfacesManager, WireGuardInterfacesManagerLinux>();
            services.AddSingleton<IWireGuardPeersManager, WireGuardPeersManagerLinux>();
        }
        else if (OperatingSystem.IsWindows())
        {
            services.AddSingleton<IWireGuardInterfacesManager, WireGuardInterfacesManagerWindows>();
            services.AddSingleton<IWireGuardPeersManager, WireGuardPeersManagerWindows>();
        }
        else
        {
            throw new Exception("Unsuported operating system");
        }

        // Returning the collection lets registration calls be chained.
        return services;
    }
}
