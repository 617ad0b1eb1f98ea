namespace GatewayService.Domain.WebServices;

/// <summary>
/// A web service published through the gateway: its name and its Traefik YAML configuration.
/// </summary>
public class WebService
{
    public required string Name { get; init; }

    public required string Config { get; init; }
}
