/*
 * Builds a controller service client from the gateway options' ControllerUrl and ApiKey. Each
 * CreateClient call returns a new client, and singletons that call it in their constructor keep
 * that client for their lifetime.
 */
using GatewayService.Application.Configuration;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayService.Application;

public class ControllerClientFactory : IControllerClientFactory
{
    private readonly GatewayOptions _gatewayOptions;

    public ControllerClientFactory(IOptions<GatewayOptions> gatewayOptions)
    {
        _gatewayOptions = gatewayOptions.Value;
    }
    
    public IControllerServiceClient CreateClient()
    {
        return ControllerServiceClient.Create(_gatewayOptions.ControllerUrl, _gatewayOptions.ApiKey);
    }
}
