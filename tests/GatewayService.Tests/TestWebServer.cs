using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;

namespace GatewayService.Tests;

/// <summary>
/// A Kestrel server set up by the test: on 127.0.0.1 with a free port, or, as the frontend, gRPC over TLS
/// on https://[::1]:8443, where the gateway looks for it, with a self-signed certificate for ::1 that is put into the
/// user's trusted roots unless the test asks for an untrusted one.
/// </summary>
public sealed class TestWebServer : IAsyncDisposable
{
    private readonly WebApplication _app;

    public string Url { get; }

    private TestWebServer(WebApplication app)
    {
        _app = app;
        Url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
    }

    public static async Task<TestWebServer> StartAsync(Action<WebApplication> map, Action<IServiceCollection>? services = null, bool frontend = false, bool trusted = true)
    {
        var builder = WebApplication.CreateSlimBuilder();
        if (frontend)
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.IPv6Loopback, 8443, listen =>
            {
                listen.Protocols = HttpProtocols.Http2;
                listen.UseHttps(FrontendCertificate.Create("CN=Test frontend", trusted));
            }));
        else
            builder.WebHost.UseUrls("http://127.0.0.1:0");
        services?.Invoke(builder.Services);
        var app = builder.Build();
        map(app);
        await app.StartAsync();
        return new TestWebServer(app);
    }

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();
}
