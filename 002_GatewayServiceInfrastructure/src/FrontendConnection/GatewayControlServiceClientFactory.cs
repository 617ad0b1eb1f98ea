/*
 * Builds gRPC clients for the frontend control service over the VPN. The address comes from the
 * first frontend allowed IP in the current VPN configuration. Every channel shares one HttpClient,
 * created on first use with the API key as a bearer token and a handler tuned for a long-lived
 * HTTP/2 stream.
 */
using FrontendService.Contracts.Grpc.V1;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using GatewayService.Application.Configuration;
using GatewayService.Application.FrontendConnection;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayService.Infrastructure.FrontendConnection;

public class GatewayControlServiceClientFactory : IGatewayControlServiceClientFactory
{
    private HttpClient? _httpClient;

    private readonly GatewayOptions _options;
    private readonly ConfigManager _gatewayConfigurationManager;

    public GatewayControlServiceClientFactory(
        IOptions<GatewayOptions> options,
        ConfigManager gatewayConfigurationManager)
    {
        _options = options.Value;
        _gatewayConfigurationManager = gatewayConfigurationManager;
    }

    public GatewayControlService.GatewayControlServiceClient CreateClient()
    {
        VpnConfig? vpnConfig = _gatewayConfigurationManager.GatewayConfig?.VpnConfig;

        if (vpnConfig == null)
        {
            // Thrown inside the connect loop, so it is recorded as a disconnect and retried after
            // the backoff.
            throw new InvalidOperationException("Vpn config was not initialized");
        }

        // The brackets form an IPv6 host literal; First throws InvalidOperationException when the
        // list is empty.
        string frontendVpnClientPeerIp = vpnConfig.FrontendAllowedIps.First();

        string address = $"https://[{frontendVpnClientPeerIp}]:8443";

        var grpcChannelOptions = new Grpc.Net.Client.GrpcChannelOptions
        {
            HttpClient = GetHttpCient(_options.ApiKey)
        };

        var channel = Grpc.Net.Client.GrpcChannel.ForAddress(address, grpcChannelOptions);

        var client = new GatewayControlService.GatewayControlServiceClient(channel);

        return client;
    }

    private HttpClient GetHttpCient(string apiKey)
    {
        // Built once and reused, so the API key passed on the first call stays in the header for
        // all later clients.
        if (_httpClient == null)
        {
            SocketsHttpHandler socketsHttpHandler = GetSocketsHttpHandler();

            _httpClient = new HttpClient(socketsHttpHandler)
            {
                Timeout = TimeSpan.FromSeconds(5)
            };

            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", apiKey);
        }

        return _httpClient;
    }

    private static SocketsHttpHandler GetSocketsHttpHandler()
    {
        return new SocketsHttpHandler
        {
            ConnectTimeout = TimeSpan.FromSeconds(5),
            PooledConnectionIdleTimeout = System.Threading.Timeout.InfiniteTimeSpan,
            KeepAlivePingDelay = TimeSpan.FromSeconds(30),
            KeepAlivePingTimeout = TimeSpan.FromSeconds(15),
            EnableMultipleHttp2Connections = false,
            SslOptions =
            {
                RemoteCertificateValidationCallback = (_, _, _, errors) => errors == SslPolicyErrors.None
            }
        };
    }
}
