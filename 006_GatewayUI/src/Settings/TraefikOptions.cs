/*
 * Defaults for three ports, a log-level text and an access-log switch.
 */
using System.Text.Json.Serialization;

namespace GatewayUI.Settings;

public class TraefikOptions
{
    public int HttpPort { get; set; } = 5080;
    public int HttpsPort { get; set; } = 5443;
    public int ApiPort { get; set; } = 5900;
    public string LogLevel { get; set; } = "INFO";
    public bool AccessLog { get; set; } = false;
}
