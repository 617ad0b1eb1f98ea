/*
 * MediatR notification with no data, marking that the frontend connection was lost.
 */
using MediatR;

namespace GatewayService.Application.FrontendConnection.Events;

public record FrontendDisconnected : INotification;
