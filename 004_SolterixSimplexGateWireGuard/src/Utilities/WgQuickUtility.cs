/*
 * Runs wg-quick up or down with a configuration path quoted as one argument and returns the
 * ProcessResult unchecked, leaving any failure to the caller.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities;

public static class WgQuickUtility
{
    public static Task<ProcessResult> Up(string configFileName)
    {
        return ProcessHelper.ExecuteAsync(
            "wg-quick",
            $"up {ProcessHelper.QuoteArgument(configFileName)}");
    }
    
    public static Task<ProcessResult> Down(string configFileName)
    {
        return ProcessHelper.ExecuteAsync(
            "wg-quick",
            $"down {ProcessHelper.QuoteArgument(configFileName)}");
    }
}
