/*
 * Holds the [Interface] values that TunnelConfig.WriteToFile writes; a ListenPort of 0 and an
 * empty PostUp or PostDown are left out.
 */
namespace Solterix.SimplexGate.WireGuard.Config
{
    public class InterfaceOptions
    {
        public string? PrivateKey { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public int ListenPort { get; set; }
        public string PostUp { get; set; } = string.Empty;
        public string PostDown { get; set; } = string.Empty;
    }
}
