namespace Solterix.SimplexGate.WireGuard;

/// <summary>
/// Names the tunnel configuration file, e.g. wg0.conf.
/// </summary>
public class WireGuardOptions
{
    /// <summary>
    /// File name of WireGuard Configuration: e.g: wg0.conf
    /// </summary>
    public required string ConfigFile { get; set; }
}
