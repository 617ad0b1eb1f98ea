/*
 * Checks the retry timing and the disconnect reporting of IConnectionLifeTime on a GatewayTestHost
 * whose background services stay off, so nothing connects by itself. The first test reads each
 * retry delay out of the last log message, and the second checks the error text that each kind of
 * disconnect leaves in ApplicationState.
 */
using GatewayService.Application;
using GatewayService.Application.FrontendConnection;
using Grpc.Core;
using Microsoft.Extensions.DependencyInjection;

namespace GatewayService.Tests;

public class FrontendConnectionTests
{
    [Fact]
    public async Task RetriesWaitLongerWithEachAttemptUpToAMinuteAndStartOverOnceConnected()
    {
        await using var host = await GatewayTestHost.StartAsync("http://127.0.0.1:1");
        var lifeTime = host.Services.GetRequiredService<IConnectionLifeTime>();

        // Cancelling the token right after WaitForRetry starts ends the wait at once, so fifteen
        // attempts take no real time, yet each call still logs its attempt, such as "Re-connect
        // (attempt #1) gRPC channel in 1 sec.".
        async Task<string> Retry()
        {
            using var cancel = new CancellationTokenSource();
            var wait = lifeTime.WaitForRetry(cancel.Token);
            cancel.Cancel();
            await wait;
            return host.Logs.Messages.Last();
        }

        var delays = new List<string>();
        for (var attempt = 0; attempt < 15; attempt++)
            delays.Add((await Retry()).Split(" in ")[1]);
        await lifeTime.SetConnected();

        // Fifteen attempts give five waits of 1 second, two of 5, three of 10, three of 30 and two
        // of 60; splitting on " in " and then on a space keeps only the number.
        Assert.Equal(["1", "1", "1", "1", "1", "5", "5", "10", "10", "10", "30", "30", "30", "60", "60"], delays.Select(delay => delay.Split(' ')[0]));
        Assert.StartsWith("Re-connect (attempt #1) gRPC channel in 1 sec.", await Retry());
    }

    public static TheoryData<Exception?, string> Disconnects => new()
    {
        { new RpcException(new Status(StatusCode.Unauthenticated, "no")), "Connection status: [Unauthenticated]. Unable to authorize at SimplexGate Frontend. Please check the configured access token" },
        { new RpcException(new Status(StatusCode.Unavailable, "refused")), "Connection status: [Unavailable]. refused" },
        { new RpcException(new Status(StatusCode.Cancelled, "stopped")), "Connection to SimplexGate Frontend failed. stopped" },
        { new IOException("reset"), "Connection with SimplexGate Frontend Service lost. reset" },
        { null, "Disconnected from SimplexGate Frontend Service" },
    };

    [Theory]
    [MemberData(nameof(Disconnects))]
    public async Task EachDisconnectLeavesItsErrorText(Exception? exception, string error)
    {
        await using var host = await GatewayTestHost.StartAsync("http://127.0.0.1:1");

        await host.Services.GetRequiredService<IConnectionLifeTime>().SetDisconnected(exception);

        Assert.Equal(error, host.Services.GetRequiredService<ApplicationState>().LastConnectionError?.Message);
    }
}
