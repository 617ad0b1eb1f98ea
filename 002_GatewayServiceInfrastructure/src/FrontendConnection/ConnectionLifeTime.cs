/*
 * Tracks the gateway's connection to the frontend and paces reconnects. The connect loop calls
 * SetDisconnected whenever a stream ends and then calls WaitForRetry, while each frontend
 * keepalive calls SetConnected. State changes are mirrored into the shared ApplicationState.
 * FrontendConnected or FrontendDisconnected is published only on a real transition, and a
 * successful connection resets the backoff counter.
 */
using GatewayService.Application;
using GatewayService.Application.FrontendConnection;
using GatewayService.Application.FrontendConnection.Events;
using MediatR;
using Microsoft.Extensions.Logging;

namespace GatewayService.Infrastructure.FrontendConnection;

internal class ConnectionLifeTime : IConnectionLifeTime
{
    /// <summary>
    /// Incremented by WaitForRetry before it picks a delay, and reset to zero by SetConnected.
    /// </summary>
    protected int _reconnectAttempts;
    private bool _isConnected;

    /// <summary>
    /// Delays in seconds, indexed by attempt minus one.
    /// </summary>
    protected readonly int[] _retryDelays = [1, 1, 1, 1, 1, 5, 5, 10, 10, 10, 30, 30, 30, 60];

    private readonly ILogger<ConnectionLifeTime> _logger;
    private readonly IPublisher _publisher;
    private readonly ApplicationState _applicationState;

    public ConnectionLifeTime(ILogger<ConnectionLifeTime> logger, IPublisher publisher, ApplicationState applicationState)
    {
        _logger = logger;
        _publisher = publisher;
        _applicationState = applicationState;
    }

    public async Task SetConnected()
    {
        // Keepalives repeat on a live stream, so this guard publishes the connected event once per
        // connection.
        if (_isConnected)
        {
            return;
        }

        _isConnected = true;
        _reconnectAttempts = 0;

        _logger.LogInformation("======>>>>> WE ARE CONNECTED <<<<<======");

        _applicationState.IsConnected = true;

        await _publisher.Publish(new FrontendConnected());

        _logger.LogInformation("Connection status: [{StatusCode}]. Successfully connected to SimplexGate Frontend Service",
            Grpc.Core.StatusCode.OK);
    }

    public async Task SetDisconnected(Exception? exception = null)
    {
        // Captured before clearing so the disconnected event fires only when leaving the connected
        // state, not after every failed attempt.
        bool wasConnected = _isConnected;
        _isConnected = false;

        switch (exception)
        {
            case Grpc.Core.RpcException grpcException:
                HandleRpcException(wasConnected, grpcException);
                break;

            case null:
                _logger.LogInformation("Disconnected from SimplexGate Frontend Service");
                _applicationState.SetConnectionError("Disconnected from SimplexGate Frontend Service");
                break;

            default:
                _logger.LogWarning("Connection with SimplexGate Frontend Service lost. {Message}", exception.Message);
                _applicationState.SetConnectionError("Connection with SimplexGate Frontend Service lost. " + exception.Message);
                break;
        }

        if (wasConnected)
        {
            _logger.LogInformation("======>>>>> WE ARE DISCONNECTED <<<<<======");
            
            _applicationState.IsConnected = false;
            
            await _publisher.Publish(new FrontendDisconnected());
        }
    }

    public async Task WaitForRetry(CancellationToken cancellationToken)
    {
        // A stop request skips the wait without counting an attempt.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        _reconnectAttempts++;

        // Example: attempt 1 uses index 0 (1 s) and attempt 6 uses index 5 (5 s). Attempt 14 fails
        // the length test and takes the last entry (60 s), as does every later attempt.
        int delaySecs = _retryDelays.Length > _reconnectAttempts 
            ? _retryDelays[_reconnectAttempts - 1]
            : _retryDelays[^1];

        _logger.LogInformation("Re-connect (attempt #{ReconnectAttempts}) gRPC channel in {Delay} sec.  ...", _reconnectAttempts, delaySecs);

        // Only cancellation by this token ends the wait quietly; any other cancellation
        // propagates.
        try
        {
            await Task.Delay(TimeSpan.FromSeconds(delaySecs), cancellationToken);
        }
        catch (OperationCanceledException cancelEx) when (cancelEx.CancellationToken == cancellationToken)
        {

        }
    }

    private void HandleRpcException(bool wasConnected, Grpc.Core.RpcException exception)
    {
        Grpc.Core.StatusCode statusCode = exception.StatusCode;
        // Prefers the underlying exception's message and falls back to the status detail.
        string message = exception.Status.DebugException?.Message ?? exception.Status.Detail;

        switch (statusCode)
        {
            // Must stay above the unguarded case. OK or Cancelled on a connection that was up is a
            // normal close and records no error, while the same status before connecting counts as
            // a failed attempt.
            case Grpc.Core.StatusCode.OK or Grpc.Core.StatusCode.Cancelled when wasConnected:
                _logger.LogInformation("Disconnected from SimplexGate Frontend Service. Status: [{StatusCode}] -  {Message}", statusCode, message);
                break;

            case Grpc.Core.StatusCode.OK or Grpc.Core.StatusCode.Cancelled:
                _logger.LogWarning("Connection to SimplexGate Frontend failed. Status: [{StatusCode}] - {Message}", statusCode, message);
                _applicationState.SetConnectionError($"Connection to SimplexGate Frontend failed. {message}");
                break;

            // Gets a fixed message pointing at the access token instead of the server's detail.
            case Grpc.Core.StatusCode.Unauthenticated:
                _logger.LogWarning("Connection status: [{StatusCode}]. Unable to authorize at SimplexGate Frontend. Please check the configured access token", statusCode);
                _applicationState.SetConnectionError($"Connection status: [{statusCode}]. Unable to authorize at SimplexGate Frontend. Please check the configured access token");
                break;

            default:
                _logger.LogWarning("Connection status: [{StatusCode}]. {Message}", statusCode, message);
                _applicationState.SetConnectionError($"Connection status: [{statusCode}]. {message}");
                break;
        }
    }
}
