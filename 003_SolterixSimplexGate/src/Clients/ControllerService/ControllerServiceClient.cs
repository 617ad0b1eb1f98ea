/*
 * Wraps the controller's REST interface in one typed method per route, each with one overload that
 * passes CancellationToken.None and one that takes a token. Every method builds a relative route
 * and passes it to the private SendAsync, along with an HTTP method and an optional body; path and
 * query values are escaped with Uri.EscapeDataString. SendAsync joins the route to the base url
 * fixed at construction and sends it through the instance's own HttpClient. That client's
 * authorization header and timeout were set once by one of the three Create factories. SendAsync
 * then returns the raw body or deserializes it, and turns any non-success status into an
 * ApiException.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Solterix.SimplexGate.Clients.ControllerService;

/// <summary>
/// Calls the controller's REST routes, one route per method. Bodies and results are JSON, except the
/// Traefik configurations, which come as plain text.
/// </summary>
public class ControllerServiceClient : IControllerServiceClient
{
    /// <summary>
    /// Held without a trailing slash, so that SendAsync can join it to a route with exactly one
    /// slash between them.
    /// </summary>
    private readonly string _controllerUrl;
    /// <summary>
    /// Each client instance owns its own HttpClient, so the credentials and timeout set in the
    /// constructor apply to every call made through that instance only.
    /// </summary>
    private readonly HttpClient _httpClient = new();

    /// <summary>
    /// The url is only read when a call is made, so an empty or malformed url fails that call.
    /// </summary>
    private ControllerServiceClient(string controllerUrl, AuthenticationHeaderValue? authorization, TimeSpan? timeout)
    {
        _controllerUrl = controllerUrl.TrimEnd('/');
        // Set once as a default header, so it goes with every request without SendAsync having to
        // add it; the credential-less factory passes null, which sends no Authorization header.
        _httpClient.DefaultRequestHeaders.Authorization = authorization;
        // Only the credential-less factory can pass a timeout; the other two pass null, and the
        // HttpClient keeps its default of 100 seconds.
        if (timeout.HasValue)
            _httpClient.Timeout = timeout.Value;
    }

    /// <summary>
    /// A client for the gateway's own calls; the api key is sent as a bearer token.
    /// </summary>
    public static IControllerServiceClient Create(string controllerUrl, string apiKey)
        => new ControllerServiceClient(controllerUrl, new AuthenticationHeaderValue("Bearer", apiKey), null);

    /// <summary>
    /// A client for a user's calls; the credentials are sent as basic authentication.
    /// </summary>
    public static IControllerServiceClient Create(string controllerUrl, string username, string password)
        => new ControllerServiceClient(controllerUrl,
            new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{username}:{password}"))), null);

    /// <summary>
    /// A client without credentials.
    /// </summary>
    public static IControllerServiceClient Create(string controllerUrl, TimeSpan? timeout = null)
        => new ControllerServiceClient(controllerUrl, null, timeout);

    /// <summary>
    /// The overloads without a token cannot be cancelled by the caller and end only when the
    /// request completes or the HttpClient timeout elapses.
    /// </summary>
    public Task LoginAsync(User body) => LoginAsync(body, CancellationToken.None);
    /// <summary>
    /// Methods that return a plain Task still read the result as a string, so an empty or non-JSON
    /// success body never fails them; only a non-success status throws.
    /// </summary>
    public Task LoginAsync(User body, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, "api/auth/login", body, cancellationToken);
    public Task LogoutAsync() => LogoutAsync(CancellationToken.None);
    public Task LogoutAsync(CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, "api/auth/logout", null, cancellationToken);
    public Task<AuthenticationStatus> StatusAsync() => StatusAsync(CancellationToken.None);
    public Task<AuthenticationStatus> StatusAsync(CancellationToken cancellationToken) => SendAsync<AuthenticationStatus>(HttpMethod.Get, "api/auth/status", null, cancellationToken);
    public Task DashboardAsync() => DashboardAsync(CancellationToken.None);
    public Task DashboardAsync(CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Get, "api/dashboard", null, cancellationToken);
    public Task<CertificateBundle> GetWildcardCertificateAsync() => GetWildcardCertificateAsync(CancellationToken.None);
    public Task<CertificateBundle> GetWildcardCertificateAsync(CancellationToken cancellationToken) => SendAsync<CertificateBundle>(HttpMethod.Get, "api/certificates/wildcard", null, cancellationToken);
    public Task<ICollection<DataProtectionKey>> GetAllElementsAsync() => GetAllElementsAsync(CancellationToken.None);
    public Task<ICollection<DataProtectionKey>> GetAllElementsAsync(CancellationToken cancellationToken) => SendAsync<ICollection<DataProtectionKey>>(HttpMethod.Get, "api/data-protection-keys", null, cancellationToken);
    public Task StoreElementAsync(DataProtectionKey body) => StoreElementAsync(body, CancellationToken.None);
    public Task StoreElementAsync(DataProtectionKey body, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, "api/data-protection-keys", body, cancellationToken);
    public Task<FrontendConfig> GetFrontendConfigAsync(string version, string os) => GetFrontendConfigAsync(version, os, CancellationToken.None);
    /// <summary>
    /// Both values are escaped, so a version like "1.0 beta" is sent as "1.0%20beta" and cannot
    /// break the query; a null value makes Uri.EscapeDataString throw before any request is sent.
    /// </summary>
    public Task<FrontendConfig> GetFrontendConfigAsync(string version, string os, CancellationToken cancellationToken) => SendAsync<FrontendConfig>(HttpMethod.Get, $"api/frontend/config?version={Uri.EscapeDataString(version)}&os={Uri.EscapeDataString(os)}", null, cancellationToken);
    public Task<string> GetFrontendTraefikConfigAsync() => GetFrontendTraefikConfigAsync(CancellationToken.None);
    public Task<string> GetFrontendTraefikConfigAsync(CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Get, "api/frontend/traefik-config", null, cancellationToken);
    public Task<ICollection<GatewayConfig>> GetGatewaysForFrontendAsync() => GetGatewaysForFrontendAsync(CancellationToken.None);
    public Task<ICollection<GatewayConfig>> GetGatewaysForFrontendAsync(CancellationToken cancellationToken) => SendAsync<ICollection<GatewayConfig>>(HttpMethod.Get, "api/frontend/gateways", null, cancellationToken);
    public Task<WebServiceConfiguration> GetGatewayTraefikConfigForFrontendAsync(string commonName) => GetGatewayTraefikConfigForFrontendAsync(commonName, CancellationToken.None);
    /// <summary>
    /// Escaping keeps a slash in the common name from adding a path segment, e.g. "a/b" becomes
    /// "a%2Fb".
    /// </summary>
    public Task<WebServiceConfiguration> GetGatewayTraefikConfigForFrontendAsync(string commonName, CancellationToken cancellationToken) => SendAsync<WebServiceConfiguration>(HttpMethod.Get, $"api/frontend/gateways/{Uri.EscapeDataString(commonName)}/traefik-config", null, cancellationToken);
    public Task<ICollection<WebServiceConfiguration>> GetWebServicesForFrontendAsync() => GetWebServicesForFrontendAsync(CancellationToken.None);
    public Task<ICollection<WebServiceConfiguration>> GetWebServicesForFrontendAsync(CancellationToken cancellationToken) => SendAsync<ICollection<WebServiceConfiguration>>(HttpMethod.Get, "api/frontend/web-services", null, cancellationToken);
    public Task<string> GetWebServicesForFrontendYamlAsync(long webServiceId) => GetWebServicesForFrontendYamlAsync(webServiceId, CancellationToken.None);
    public Task<string> GetWebServicesForFrontendYamlAsync(long webServiceId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Get, $"api/frontend/web-services/{webServiceId}/yaml", null, cancellationToken);
    public Task<GatewayInfo> GetGatewayInfoAsync() => GetGatewayInfoAsync(CancellationToken.None);
    public Task<GatewayInfo> GetGatewayInfoAsync(CancellationToken cancellationToken) => SendAsync<GatewayInfo>(HttpMethod.Get, "api/gateway/info", null, cancellationToken);
    public Task<string> GetGatewayTraefikConfigAsync() => GetGatewayTraefikConfigAsync(CancellationToken.None);
    public Task<string> GetGatewayTraefikConfigAsync(CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Get, "api/gateway/traefik-config", null, cancellationToken);
    public Task<GatewayConfig> GatewayHandshakeAsync(GatewayHandshakeRequest body) => GatewayHandshakeAsync(body, CancellationToken.None);
    public Task<GatewayConfig> GatewayHandshakeAsync(GatewayHandshakeRequest body, CancellationToken cancellationToken) => SendAsync<GatewayConfig>(HttpMethod.Post, "api/gateway/handshake", body, cancellationToken);
    public Task<ICollection<WebServiceConfiguration>> GetWebServicesForGatewayAsync() => GetWebServicesForGatewayAsync(CancellationToken.None);
    public Task<ICollection<WebServiceConfiguration>> GetWebServicesForGatewayAsync(CancellationToken cancellationToken) => SendAsync<ICollection<WebServiceConfiguration>>(HttpMethod.Get, "api/gateway/web-services", null, cancellationToken);
    public Task<UpdateInfo> CheckForUpdateAsync(int? type, string version) => CheckForUpdateAsync(type, version, CancellationToken.None);
    /// <summary>
    /// The nullable type is interpolated without escaping; a null type leaves the parameter empty,
    /// giving "type=&amp;version=...", and 2 with "25.0.18" gives
    /// "api/updates/check?type=2&amp;version=25.0.18".
    /// </summary>
    public Task<UpdateInfo> CheckForUpdateAsync(int? type, string version, CancellationToken cancellationToken) => SendAsync<UpdateInfo>(HttpMethod.Get, $"api/updates/check?type={type}&version={Uri.EscapeDataString(version)}", null, cancellationToken);
    public Task<UserDetails> GetUserDetailsAsync() => GetUserDetailsAsync(CancellationToken.None);
    public Task<UserDetails> GetUserDetailsAsync(CancellationToken cancellationToken) => SendAsync<UserDetails>(HttpMethod.Get, "api/user/details", null, cancellationToken);
    public Task<ICollection<GatewayReference>> GetRegisteredGatewaysAsync(string organizationId) => GetRegisteredGatewaysAsync(organizationId, CancellationToken.None);
    public Task<ICollection<GatewayReference>> GetRegisteredGatewaysAsync(string organizationId, CancellationToken cancellationToken) => SendAsync<ICollection<GatewayReference>>(HttpMethod.Get, $"api/organizations/{Uri.EscapeDataString(organizationId)}/gateways", null, cancellationToken);
    public Task<SetupGatewayResponse> SetupGatewayAsync(string commonName) => SetupGatewayAsync(commonName, CancellationToken.None);
    public Task<SetupGatewayResponse> SetupGatewayAsync(string commonName, CancellationToken cancellationToken) => SendAsync<SetupGatewayResponse>(HttpMethod.Post, $"api/gateways/{Uri.EscapeDataString(commonName)}/setup", null, cancellationToken);
    public Task<AcmeChallenge> GetAcmeChallengeAsync(string host, string token) => GetAcmeChallengeAsync(host, token, CancellationToken.None);
    public Task<AcmeChallenge> GetAcmeChallengeAsync(string host, string token, CancellationToken cancellationToken) => SendAsync<AcmeChallenge>(HttpMethod.Get, $"api/acme/{Uri.EscapeDataString(host)}/{Uri.EscapeDataString(token)}", null, cancellationToken);
    public Task GatewayCreatedAsync(int gatewayId) => GatewayCreatedAsync(gatewayId, CancellationToken.None);
    /// <summary>
    /// The event routes post no body; the id alone in the path identifies what changed.
    /// </summary>
    public Task GatewayCreatedAsync(int gatewayId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/gateways/{gatewayId}/created", null, cancellationToken);
    public Task GatewayChangedAsync(int gatewayId) => GatewayChangedAsync(gatewayId, CancellationToken.None);
    public Task GatewayChangedAsync(int gatewayId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/gateways/{gatewayId}/changed", null, cancellationToken);
    public Task GatewayDeletedAsync(int gatewayId) => GatewayDeletedAsync(gatewayId, CancellationToken.None);
    public Task GatewayDeletedAsync(int gatewayId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/gateways/{gatewayId}/deleted", null, cancellationToken);
    public Task GatewayAsync(int frontendId, int gatewayId) => GatewayAsync(frontendId, gatewayId, CancellationToken.None);
    public Task GatewayAsync(int frontendId, int gatewayId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/frontends/{frontendId}/gateways/{gatewayId}", null, cancellationToken);
    public Task WebServiceCreatedAsync(int webServiceId) => WebServiceCreatedAsync(webServiceId, CancellationToken.None);
    public Task WebServiceCreatedAsync(int webServiceId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/web-services/{webServiceId}/created", null, cancellationToken);
    public Task WebServiceChangedAsync(int webServiceId) => WebServiceChangedAsync(webServiceId, CancellationToken.None);
    public Task WebServiceChangedAsync(int webServiceId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/web-services/{webServiceId}/changed", null, cancellationToken);
    public Task WebServiceDeletedAsync(int webServiceId) => WebServiceDeletedAsync(webServiceId, CancellationToken.None);
    public Task WebServiceDeletedAsync(int webServiceId, CancellationToken cancellationToken) => SendAsync<string>(HttpMethod.Post, $"api/events/web-services/{webServiceId}/deleted", null, cancellationToken);

    /// <summary>
    /// Sends one request; a string result is the body as it came, any other type is read as JSON.
    /// </summary>
    private async Task<T> SendAsync<T>(HttpMethod method, string route, object? body, CancellationToken cancellationToken)
    {
        // The routes carry no leading slash, since the separator is added here.
        using var request = new HttpRequestMessage(method, $"{_controllerUrl}/{route}");
        // Without a body the request has no content at all, which is the case for all GETs and the
        // event posts. The body is serialized by its runtime type with default options, so
        // property names go out exactly as declared.
        if (body != null)
            request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");

        // The default completion option buffers the whole response before returning. Cancellation
        // or the client timeout ends the await with an exception instead of a response.
        using var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
        // The body is read before the status is checked, so that an error's text can be carried in
        // the ApiException.
        var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        // Only 200 to 299 counts as success; a 401 with body "denied", for example, throws
        // ApiException(401, "denied").
        if (!response.IsSuccessStatusCode)
            throw new ApiException((int)response.StatusCode, content);

        // Default options match JSON property names case-sensitively. An empty or malformed body
        // for a non-string type throws JsonException.
        return typeof(T) == typeof(string) ? (T)(object)content : JsonSerializer.Deserialize<T>(content)!;
    }
}

/// <summary>
/// A controller call that answered with a status other than success.
/// </summary>
public class ApiException : Exception
{
    /// <summary>
    /// The numeric HTTP status, e.g. 404.
    /// </summary>
    public int StatusCode { get; }

    /// <summary>
    /// The response body exactly as read, which may be empty.
    /// </summary>
    public string Response { get; }

    /// <summary>
    /// Both values go into the message, so logging only Message still shows the status and the
    /// controller's answer.
    /// </summary>
    public ApiException(int statusCode, string response)
        : base($"The controller answered with status {statusCode}: {response}")
    {
        StatusCode = statusCode;
        Response = response;
    }
}
