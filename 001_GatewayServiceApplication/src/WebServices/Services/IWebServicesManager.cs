/*
 * Contract to synchronize web services, cancellable with a default token, and to return them as a
 * WebService list.
 */
using GatewayService.Domain.WebServices;

namespace GatewayService.Application.WebServices.Services;

public interface IWebServicesManager
{
    Task Synchronize(CancellationToken cancellationToken = default);
    
    List<WebService> GetWebServices();
}
