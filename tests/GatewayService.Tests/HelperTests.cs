using Solterix.SimplexGate;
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
        Assert.Equal(quoted, ProcessHelper.QuoteArgument(value!));
    }

    [Theory]
    [InlineData("http://*:5088", 5088)]
    [InlineData("http://+:80", 80)]
    [InlineData("http://[::]:5088", 5088)]
    [InlineData("http://localhost:5000", 5000)]
    [InlineData("https://localhost", 443)]
    [InlineData("", 0)]
    [InlineData(null, 0)]
    public void KestrelHelperReadsThePortOfAnEndpointUrl(string? url, int port)
    {
        Assert.Equal(port, KestrelHelper.GetPortFromEndpointUrl(url));
    }
}
