/*
 * Handles FrontendConnected notifications through MediatR by resynchronizing the web service files
 * with the controller via the shared web services manager. Any exception is logged and not
 * rethrown, so a sync failure does not reach the code that published the notification.
 */
using GatewayService.Application.FrontendConnection.Events;
using GatewayService.Application.WebServices.Services;
using MediatR;
using Microsoft.Extensions.Logging;

namespace GatewayService.Application.WebServices.EventHandlers;

internal class FrontendConnectedEventHandler : INotificationHandler<FrontendConnected>
{
    private readonly ILogger<FrontendConnectedEventHandler> _logger;
    private readonly IWebServicesManager _webServicesManager;


    public FrontendConnectedEventHandler(ILogger<FrontendConnectedEventHandler> logger, IWebServicesManager webServicesManager)
    {
        _logger = logger;
        _webServicesManager = webServicesManager;
    }
    
    public async Task Handle(FrontendConnected notification, CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogDebug("[EVENT {EventName}]", notification.GetType().Name);
            await _webServicesManager.Synchronize(cancellationToken);

        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while initialize web services manager");
        }
    }
}
