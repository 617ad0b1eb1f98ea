/*
 * MediatR notification with no data, marking that the frontend connection was established.
 */
using MediatR;

namespace GatewayService.Application.FrontendConnection.Events;

public record FrontendConnected : INotification;
