using System.Text.Json.Serialization;

namespace Solterix.SimplexGate.Clients.ControllerService;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class VpnConfig
{
    [JsonPropertyName("gatewayPublicKey")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string GatewayPublicKey { get; set; }
    
    [JsonPropertyName("gatewayPrivateKey")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string GatewayPrivateKey { get; set; }
    
    [JsonPropertyName("gatewayAddress")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string GatewayAddress { get; set; }
    
    [JsonPropertyName("frontendPublicKey")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string FrontendPublicKey { get; set; }
    
    [JsonPropertyName("frontendAllowedIps")]
    [System.ComponentModel.DataAnnotations.Required]
    public System.Collections.Generic.ICollection<string>
        FrontendAllowedIps { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
    [JsonPropertyName("frontendEndpoint")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string FrontendEndpoint { get; set; }
    
    private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
    [JsonExtensionData]
    public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
    {
        get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
        set { _additionalProperties = value; }
    }
}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class WebServiceConfiguration
{
    [JsonPropertyName("webServiceId")]
    public long WebServiceId { get; set; }
    
    [JsonPropertyName("gatewayId")]
    public long GatewayId { get; set; }
    
    [JsonPropertyName("webServiceName")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string WebServiceName { get; set; }
    
    [JsonPropertyName("aliases")]
    [System.ComponentModel.DataAnnotations.Required]
    public System.Collections.Generic.ICollection<string> Aliases { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
    [JsonPropertyName("traefikYaml")]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string TraefikYaml { get; set; }
    
    [JsonPropertyName("customCertificate")]
    public WebServiceCustomCertificate CustomCertificate { get; set; }
    
    [JsonPropertyName("permittedUserIds")]
    public System.Collections.Generic.ICollection<long> PermittedUserIds { get; set; }
    
    [JsonPropertyName("permittedGroupIds")]
    public System.Collections.Generic.ICollection<long> PermittedGroupIds { get; set; }

    private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

    [JsonExtensionData]
    public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
    {
        get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
        set { _additionalProperties = value; }
    }
}

public class GatewayConfig
{
    [JsonPropertyName("vpnConfig")]
    public VpnConfig VpnConfig { get; set; }
}

public class GatewayHandshakeRequest
{
    [JsonPropertyName("version")]
    public string Version { get; set; }

    [JsonPropertyName("operatingSystem")]
    public string OperatingSystem { get; set; }

    [JsonPropertyName("traefikHttpPort")]
    public int TraefikHttpPort { get; set; }

    [JsonPropertyName("traefikHttpsPort")]
    public int TraefikHttpsPort { get; set; }

    [JsonPropertyName("traefikApiPort")]
    public int TraefikApiPort { get; set; }

    [JsonPropertyName("serviceApiPort")]
    public int ServiceApiPort { get; set; }
}

public class UserDetails
{
    [JsonPropertyName("organizations")]
    public System.Collections.Generic.ICollection<Organization> Organizations { get; set; } = new System.Collections.ObjectModel.Collection<Organization>();
}

public class Organization
{
    [JsonPropertyName("id")]
    public string Id { get; set; }

    [JsonPropertyName("company")]
    public string Company { get; set; }

    [JsonPropertyName("zip")]
    public string Zip { get; set; }

    [JsonPropertyName("city")]
    public string City { get; set; }
}

public class GatewayReference
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("commonName")]
    public string CommonName { get; set; }
}

public class SetupGatewayResponse
{
    [JsonPropertyName("apiKey")]
    public string ApiKey { get; set; }
}

public class GatewayInfo
{
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("commonName")]
    public string CommonName { get; set; }
}

public class UpdateInfo
{
    [JsonPropertyName("updateAvailable")]
    public bool UpdateAvailable { get; set; }

    [JsonPropertyName("latestVersion")]
    public string LatestVersion { get; set; }
}

public class User { }

public class AuthenticationStatus { }

public class CertificateBundle { }

public class DataProtectionKey { }

public class FrontendConfig { }

public class AcmeChallenge { }

public class WebServiceCustomCertificate { }
