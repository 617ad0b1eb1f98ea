/*
 * Checks that UpdateManager.Current reads update info from a local HTTP endpoint. When a later
 * check fails, it keeps that info and records the failure instead.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using GatewayUI.Updates;

namespace GatewayUI.Tests;

public class UpdateManagerTests
{
    [Fact]
    public async Task ReadsTheNewestVersionAndKeepsItWhenALaterCheckFails()
    {
        // A listener on port 0 gets a free port from the system, then releases it so HttpListener
        // can bind the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        using var controller = new HttpListener();
        controller.Prefixes.Add(url);
        controller.Start();
        // Serves one JSON answer to the first request and returns the path and query the request
        // used.
        var request = controller.GetContextAsync().ContinueWith(async accepted =>
        {
            var context = await accepted;
            var body = Encoding.UTF8.GetBytes("{\"updateAvailable\":true,\"latestVersion\":\"99.1.0\"}");
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
            context.Response.Close();
            return context.Request.Url!.PathAndQuery;
        }).Unwrap();

        Assert.True(await UpdateManager.Current.RefreshUpdateInfo(url));
        // The manager appends api/updates/check, with type and version parameters, to the base
        // URL.
        Assert.StartsWith("/api/updates/check?type=2&version=", await request);
        Assert.Null(UpdateManager.Current.LastRefreshException);

        controller.Stop();
        // With the listener stopped, the check fails and returns false. UpdateInfo still holds the
        // earlier answer, and IsRefreshing is back to false.
        Assert.False(await UpdateManager.Current.RefreshUpdateInfo(url));

        Assert.NotNull(UpdateManager.Current.LastRefreshException);
        Assert.True(UpdateManager.Current.UpdateInfo.UpdateAvailable);
        Assert.Equal("99.1.0", UpdateManager.Current.UpdateInfo.LatestVersion);
        Assert.False(UpdateManager.Current.IsRefreshing);
    }
}
