/*
 * Supplies generated gRPC clients for the frontend's GatewayControlService contract.
 */
using FrontendService.Contracts.Grpc.V1;

namespace GatewayService.Application.FrontendConnection;

public interface IGatewayControlServiceClientFactory
{
    GatewayControlService.GatewayControlServiceClient CreateClient();
}
