/*
 * Checks that ProcessHelper.QuoteArgument quotes one command-line argument, escaping inner quotes
 * and any backslashes that would otherwise escape a quote.
 */
using Solterix.SimplexGate.WireGuard.Utilities;

namespace GatewayService.Tests;

public class HelperTests
{
    [Theory]
    [InlineData("wg0.conf", "\"wg0.conf\"")]
    [InlineData("a\"b", "\"a\\\"b\"")]
    [InlineData("a\\\"b", "\"a\\\\\\\"b\"")]
    [InlineData("C:\\tunnels\\", "\"C:\\tunnels\\\\\"")]
    [InlineData(null, "\"\"")]
    public void QuoteArgumentEscapesQuotesAndTrailingBackslashes(string? value, string quoted)
    {
        // For C:\tunnels\ only the trailing backslash is doubled, and a null value must give an
        // empty quoted pair.
        Assert.Equal(quoted, ProcessHelper.QuoteArgument(value!));
    }
}
