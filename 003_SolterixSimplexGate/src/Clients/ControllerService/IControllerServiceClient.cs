using System.Threading;
using System.Threading.Tasks;

namespace Solterix.SimplexGate.Clients.ControllerService;

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public interface IControllerServiceClient
{
    Task LoginAsync(User body);
    Task LoginAsync(User body, CancellationToken cancellationToken);
    Task LogoutAsync();
    Task LogoutAsync(CancellationToken cancellationToken);
    Task<AuthenticationStatus> StatusAsync();
    Task<AuthenticationStatus> StatusAsync(CancellationToken cancellationToken);
    Task DashboardAsync();
    Task DashboardAsync(CancellationToken cancellationToken);
    Task<CertificateBundle> GetWildcardCertificateAsync();
    Task<CertificateBundle> GetWildcardCertificateAsync(CancellationToken cancellationToken);
    Task<System.Collections.Generic.ICollection<DataProtectionKey>> GetAllElementsAsync();
    Task<System.Collections.Generic.ICollection<DataProtectionKey>> GetAllElementsAsync(CancellationToken cancellationToken);
    Task StoreElementAsync(DataProtectionKey body);
    Task StoreElementAsync(DataProtectionKey body, CancellationToken cancellationToken);
    Task<FrontendConfig> GetFrontendConfigAsync(string version, string os);
    Task<FrontendConfig> GetFrontendConfigAsync(string version, string os, CancellationToken cancellationToken);
    Task<string> GetFrontendTraefikConfigAsync();
    Task<string> GetFrontendTraefikConfigAsync(CancellationToken cancellationToken);

    Task<System.Collections.Generic.ICollection<GatewayConfig>> GetGatewaysForFrontendAsync();
    Task<System.Collections.Generic.ICollection<GatewayConfig>> GetGatewaysForFrontendAsync(CancellationToken cancellationToken);
    Task<WebServiceConfiguration> GetGatewayTraefikConfigForFrontendAsync(string commonName);
    Task<WebServiceConfiguration> GetGatewayTraefikConfigForFrontendAsync(string commonName, CancellationToken cancellationToken);
    Task<System.Collections.Generic.ICollection<WebServiceConfiguration>> GetWebServicesForFrontendAsync();
    Task<System.Collections.Generic.ICollection<WebServiceConfiguration>> GetWebServicesForFrontendAsync(CancellationToken cancellationToken);
    Task<string> GetWebServicesForFrontendYamlAsync(long webServiceId);
    Task<string> GetWebServicesForFrontendYamlAsync(long webServiceId, CancellationToken cancellationToken);
    Task<GatewayInfo> GetGatewayInfoAsync();
    Task<GatewayInfo> GetGatewayInfoAsync(CancellationToken cancellationToken);
    Task<string> GetGatewayTraefikConfigAsync();
    Task<string> GetGatewayTraefikConfigAsync(CancellationToken cancellationToken);
    Task<GatewayConfig> GatewayHandshakeAsync(GatewayHandshakeRequest body);
    Task<GatewayConfig> GatewayHandshakeAsync(GatewayHandshakeRequest body, CancellationToken cancellationToken);
    Task<System.Collections.Generic.ICollection<WebServiceConfiguration>> GetWebServicesForGatewayAsync();
    Task<System.Collections.Generic.ICollection<WebServiceConfiguration>> GetWebServicesForGatewayAsync(CancellationToken cancellationToken);
    Task<UpdateInfo> CheckForUpdateAsync(int? type, string version);
    Task<UpdateInfo> CheckForUpdateAsync(int? type, string version, CancellationToken cancellationToken);
    Task<UserDetails> GetUserDetailsAsync();
    Task<UserDetails> GetUserDetailsAsync(CancellationToken cancellationToken);
    Task<System.Collections.Generic.ICollection<GatewayReference>> GetRegisteredGatewaysAsync(string organizationId);
    Task<System.Collections.Generic.ICollection<GatewayReference>> GetRegisteredGatewaysAsync(string organizationId, CancellationToken cancellationToken);
    Task<SetupGatewayResponse> SetupGatewayAsync(string commonName);
    Task<SetupGatewayResponse> SetupGatewayAsync(string commonName, CancellationToken cancellationToken);

    Task<AcmeChallenge> GetAcmeChallengeAsync(string host, string token);
    Task<AcmeChallenge> GetAcmeChallengeAsync(string host, string token, CancellationToken cancellationToken);

    Task GatewayCreatedAsync(int gatewayId);
    Task GatewayCreatedAsync(int gatewayId, CancellationToken cancellationToken);
    Task GatewayChangedAsync(int gatewayId);
    Task GatewayChangedAsync(int gatewayId, CancellationToken cancellationToken);
    Task GatewayDeletedAsync(int gatewayId);
    Task GatewayDeletedAsync(int gatewayId, CancellationToken cancellationToken);
    Task GatewayAsync(int frontendId, int gatewayId);
    Task GatewayAsync(int frontendId, int gatewayId, CancellationToken cancellationToken);
    Task WebServiceCreatedAsync(int webServiceId);
    Task WebServiceCreatedAsync(int webServiceId, CancellationToken cancellationToken);
    Task WebServiceChangedAsync(int webServiceId);
    Task WebServiceChangedAsync(int webServiceId, CancellationToken cancellationToken);
    Task WebServiceDeletedAsync(int webServiceId);
    Task WebServiceDeletedAsync(int webServiceId, CancellationToken cancellationToken);
}
