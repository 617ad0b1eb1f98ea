/*
 * Contract for a cancellable, long-running connection routine plus a request to reconnect.
 */
namespace GatewayService.Application.FrontendConnection;

public interface IFrontendConnectionService
{
    Task ExecuteAsync(CancellationToken stoppingToken);

    void Reconnect();
}
