/*
 * Checks for, starts and stops a WireGuard interface, each identified by its configuration file
 * path.
 */
using System.Threading.Tasks;

namespace Solterix.SimplexGate.WireGuard.Interfaces;

public interface IWireGuardInterfacesManager
{
    Task<bool> InterfaceExists(string configFileName);

    Task InterfaceUp(string configFileName);

    Task InterfaceDown(string configFileName);
}
