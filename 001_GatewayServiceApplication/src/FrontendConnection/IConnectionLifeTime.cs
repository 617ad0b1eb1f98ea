/*
 * Contract for recording the connection as up or down, optionally with the failure, and for
 * awaiting a retry.
 */
namespace GatewayService.Application.FrontendConnection;

public interface IConnectionLifeTime
{
    Task SetConnected();

    Task SetDisconnected(Exception? exception = null);

    Task WaitForRetry(CancellationToken cancellationToken);
}
