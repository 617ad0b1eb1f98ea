/*
 * Adds or deletes an IPv6 route for one address through a device, wg0 unless another is given, by
 * running ip; both values are quoted and the result is returned unchecked.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities;

public static class IpUtility
{
    public static Task<ProcessResult> AddIpV6Route(string address, string device = "wg0")
    {
        return ProcessHelper.ExecuteAsync(
            "ip",
            $"-6 route add {ProcessHelper.QuoteArgument(address)} dev {ProcessHelper.QuoteArgument(device)}");
    }
    
    public static Task<ProcessResult> DeleteIpV6Route(string address, string device = "wg0")
    {
        return ProcessHelper.ExecuteAsync(
            "ip",
            $"-6 route delete {ProcessHelper.QuoteArgument(address)} dev {ProcessHelper.QuoteArgument(device)}");
    }
}
