/*
 * Supplies controller service clients; ConfigManager requests a new one for every handshake.
 */
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayService.Application;

public interface IControllerClientFactory
{
    IControllerServiceClient CreateClient();
}
