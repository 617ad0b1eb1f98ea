/*
 * Runs ControllerServiceClient against a local TestWebServer that serves a single route per test:
 * the client must send the api key as a bearer token and map the JSON answer onto GatewayInfo, and
 * a non-success status must come back as an ApiException that carries both the status code and the
 * body.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayService.Tests;

public class ControllerServiceClientTests
{
    [Fact]
    public async Task SendsTheApiKeyAsBearerTokenAndReadsTheJsonAnswer()
    {
        await using var server = await TestWebServer.StartAsync(app => app.MapGet("/api/gateway/info", (HttpRequest request) =>
            request.Headers.Authorization == "Bearer gwak-1"
                ? Results.Json(new { name = "Gateway One", commonName = "GW1" })
                : Results.Unauthorized()));

        var info = await ControllerServiceClient.Create(server.Url, "gwak-1").GetGatewayInfoAsync();

        Assert.Equal("Gateway One", info.Name);
        Assert.Equal("GW1", info.CommonName);
    }

    [Fact]
    public async Task ANonSuccessStatusThrowsWithStatusAndBody()
    {
        await using var server = await TestWebServer.StartAsync(app =>
            app.MapGet("/api/user/details", () => Results.Text("wrong password", statusCode: 401)));

        // The route answers 401 whatever the request holds, so the credentials given here play no
        // part in the outcome.
        var client = ControllerServiceClient.Create(server.Url, "user", "secret");
        var exception = await Assert.ThrowsAsync<ApiException>(() => client.GetUserDetailsAsync());

        Assert.Equal(401, exception.StatusCode);
        Assert.Equal("wrong password", exception.Response);
    }
}
