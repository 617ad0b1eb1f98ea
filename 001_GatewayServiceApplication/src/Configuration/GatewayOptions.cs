/*
 * Gateway settings whose name and key start empty while the controller URL has a default.
 */
namespace GatewayService.Application.Configuration;

public class GatewayOptions
{
    public string CommonName { get; set; } = string.Empty;
    public string ApiKey { get; set; } = string.Empty;
    public string ControllerUrl { get; set; } = "https://controller.example";
}
