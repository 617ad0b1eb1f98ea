/*
 * Runs one bidirectional control stream with the frontend: the frontend sends requests on the
 * response stream, and the gateway answers each one on the request stream. Requests are handled
 * one at a time, and each is dispatched by its message case, awaited and answered before the next
 * is read. Keepalives mark the connection as up, web-service events trigger a full
 * synchronization, and a reconnect request cancels the current stream through the frontend client.
 * Services are resolved from the provider per request.
 */
using System.Diagnostics;
using FrontendService.Contracts.Grpc.V1;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GatewayService.Infrastructure.FrontendConnection;

internal class ControlMessageHandler
{
    private readonly IServiceProvider _serviceProvider;
    private readonly GatewayControlService.GatewayControlServiceClient _client;
    private readonly Application.FrontendConnection.IConnectionLifeTime _connectionLifeTime;
    private readonly ILogger _logger;

    public ControlMessageHandler(
        IServiceProvider serviceProvider,
        GatewayControlService.GatewayControlServiceClient client,
        Application.FrontendConnection.IConnectionLifeTime connectionLifeTime,
        ILogger logger)
    {
        _serviceProvider = serviceProvider;
        _client = client;
        _connectionLifeTime = connectionLifeTime;
        _logger = logger;
    }

    public async Task ExecuteAsync(CancellationToken cancellationToken = default)
    {
        // Disposing the call when the method exits ends the stream, whether the loop finished
        // normally, was cancelled or threw.
        using var call = _client.ControlMessage(cancellationToken: cancellationToken);

        // The loop ends when the frontend completes the stream; the method then returns normally
        // and the caller records a disconnect without an error.
        await foreach (var request in call.ResponseStream.ReadAllAsync(cancellationToken))
        {
            long startTime = Stopwatch.GetTimestamp();

            var response = await HandleControlRequest(request);

            await call.RequestStream.WriteAsync(response, cancellationToken);

            // The measured time covers both handling the request and writing the reply.
            var elapsedTime = Stopwatch.GetElapsedTime(startTime);

            _logger.LogDebug("Control message request from frontend '{MessageCase}' handled in {ElapsedTime} ms", request.MessageCase, elapsedTime.TotalMilliseconds);
        }
    }

    private async Task<ControlResponse> HandleControlRequest(ControlRequest controlRequest)
    {
        // A message case not listed here throws, which ends the stream and reaches the caller's
        // retry loop as a connection loss.
        return controlRequest.MessageCase switch
        {
            ControlRequest.MessageOneofCase.Keepalive => new ControlResponse
            {
                KeepaliveResponse = await HandleKeepaliveRequest()
            },
            ControlRequest.MessageOneofCase.GatewayReconnectRequest => new ControlResponse
            {
                GatewayReconnectResponse = await HandleGatewayReconnectRequest()
            },
            ControlRequest.MessageOneofCase.WebServiceCreatedRequest => new ControlResponse
            {
                WebServiceCreatedResponse = await HandleWebserviceCreatedRequest(controlRequest.WebServiceCreatedRequest)
            },
            ControlRequest.MessageOneofCase.WebServiceChangedRequest => new ControlResponse
            {
                WebServiceChangedResponse = await HandleWebserviceChangedRequest(controlRequest.WebServiceChangedRequest)
            },
            ControlRequest.MessageOneofCase.WebServiceDeletedRequest => new ControlResponse
            {
                WebServiceDeletedResponse = await HandleWebserviceDeletedRequest(controlRequest.WebServiceDeletedRequest)
            },
            _ => throw new InvalidOperationException($"Unknow gRPC message: {controlRequest.MessageCase}"),
        };
    }

    private Task<Empty> HandleGatewayReconnectRequest()
    {
        _logger.LogDebug("[EVENT] Gateway reconnect requested");

        // Resolves the singleton registered for this interface, which is the client that built
        // this handler. Its Reconnect cancels the token this stream runs on, so the call stops and
        // the retry loop opens a new one.
        var frontendConnectionService = _serviceProvider.GetRequiredService<Application.FrontendConnection.IFrontendConnectionService>();

        frontendConnectionService.Reconnect();

        return Task.FromResult(new Google.Protobuf.WellKnownTypes.Empty());
    }

    private async Task<Empty> HandleWebserviceCreatedRequest(WebServiceIdentifier request)
    {
        _logger.LogDebug("[EVENT] Web service (Id={WebServiceId}) created", request.WebServiceId);

        var webServicesManager = _serviceProvider.GetRequiredService<Application.WebServices.Services.IWebServicesManager>();

        // Only the id is logged; created, changed and deleted events all run the same full
        // synchronization.
        await webServicesManager.Synchronize();

        return new Google.Protobuf.WellKnownTypes.Empty();
    }

    private async Task<Empty> HandleWebserviceChangedRequest(WebServiceIdentifier request)
    {
        _logger.LogDebug("[EVENT] Web service (Id={WebServiceId}) changed", request.WebServiceId);

        var webServicesManager = _serviceProvider.GetRequiredService<Application.WebServices.Services.IWebServicesManager>();

        await webServicesManager.Synchronize();

        return new Google.Protobuf.WellKnownTypes.Empty();
    }

    private async Task<Empty> HandleWebserviceDeletedRequest(WebServiceIdentifier request)
    {
        _logger.LogDebug("[EVENT] Web service (Id={WebServiceId}) deleted", request.WebServiceId);

        var webServicesManager = _serviceProvider.GetRequiredService<Application.WebServices.Services.IWebServicesManager>();

        await webServicesManager.Synchronize();

        return new Google.Protobuf.WellKnownTypes.Empty();
    }

    private async Task<Empty> HandleKeepaliveRequest()
    {
        // The connection counts as established only on the first keepalive, not when the stream
        // opens, and this call also resets the reconnect backoff.
        await _connectionLifeTime.SetConnected();

        return new Google.Protobuf.WellKnownTypes.Empty();
    }
}
