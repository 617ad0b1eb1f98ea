using System.Threading.Channels;
using FrontendService.Contracts.Grpc.V1;
using GatewayService.Application;
using GatewayService.Application.FrontendConnection;
using GatewayService.Infrastructure.FrontendConnection;
using Grpc.Core;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Solterix.SimplexGate.Clients.ControllerService;
using Empty = Google.Protobuf.WellKnownTypes.Empty;

namespace GatewayService.Tests;

public class FrontendConnectionTests
{
    /// <summary>
    /// The test's frontend: sends what the test queues and keeps each answer.
    /// </summary>
    public class TestFrontend : GatewayControlService.GatewayControlServiceBase
    {
        public static readonly Channel<ControlRequest> Requests = Channel.CreateUnbounded<ControlRequest>();
        public static readonly List<ControlResponse.MessageOneofCase> Answers = [];

        public override async Task ControlMessage(IAsyncStreamReader<ControlResponse> requestStream,
            IServerStreamWriter<ControlRequest> responseStream, ServerCallContext context)
        {
            await foreach (var request in Requests.Reader.ReadAllAsync(context.CancellationToken))
            {
                await responseStream.WriteAsync(request);
                await requestStream.MoveNext();
                lock (Answers)
                    Answers.Add(requestStream.Current.MessageCase);
            }
        }
    }

    [Fact]
    public async Task KeepaliveConnectsAndSyncsTheWebServicesAndADeletedWebServiceLosesItsFile()
    {
        await using var controller = await TestController.StartAsync();
        controller.WebServices = [Service(1, "intranet"), Service(2, "wiki")];
        await using var host = await GatewayTestHost.StartAsync(controller.Url);
        await using var frontend = await TestWebServer.StartAsync(app => app.MapGrpcService<TestFrontend>(), services => services.AddGrpc(), http2: true);
        using var channel = GrpcChannel.ForAddress(frontend.Url);
        var handler = new ControlMessageHandler(host.Services, new GatewayControlService.GatewayControlServiceClient(channel),
            host.Services.GetRequiredService<IConnectionLifeTime>(), host.Services.GetRequiredService<ILogger<FrontendConnectionTests>>());
        var file = (string name) => Path.Combine(host.TraefikConfigPath, $"{name}.yaml");

        var connection = handler.ExecuteAsync();
        await TestFrontend.Requests.Writer.WriteAsync(new ControlRequest { Keepalive = new Empty() });
        await Poll.Until(() => TestFrontend.Answers.Count == 1);

        Assert.True(host.Services.GetRequiredService<ApplicationState>().IsConnected);
        Assert.Equal("wiki-yaml", await File.ReadAllTextAsync(file("wiki")));
        Assert.True(File.Exists(file("intranet")));

        controller.WebServices = [Service(2, "wiki")];
        await TestFrontend.Requests.Writer.WriteAsync(new ControlRequest { WebServiceDeletedRequest = new WebServiceIdentifier { WebServiceId = 1 } });
        TestFrontend.Requests.Writer.Complete();
        await connection;

        Assert.Equal([ControlResponse.MessageOneofCase.KeepaliveResponse, ControlResponse.MessageOneofCase.WebServiceDeletedResponse], TestFrontend.Answers);
        Assert.False(File.Exists(file("intranet")));
        Assert.True(File.Exists(file("wiki")));
    }

    private static WebServiceConfiguration Service(long id, string name)
        => new() { WebServiceId = id, WebServiceName = name, TraefikYaml = $"{name}-yaml" };

    [Fact]
    public async Task RetriesWaitLongerWithEachAttemptUpToAMinuteAndStartOverOnceConnected()
    {
        await using var host = await GatewayTestHost.StartAsync("http://127.0.0.1:1");
        var lifeTime = host.Services.GetRequiredService<IConnectionLifeTime>();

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
