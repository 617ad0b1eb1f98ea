/*
 * Supplies the fallback Traefik dynamic configuration. Priority-1 routers on the web and websecure
 * entry points send every host to the gateway API at localhost:8080. A websecure router serves the
 * Traefik dashboard under the common-name prefix. An errors middleware sends 502 and 504 responses
 * to the API's /error page.
 */
namespace GatewayService.Application.Traefik;

internal class TraefikBuildInConfig
{
    private const string YamlDotNet = """
http:
    middlewares:
      forward-errors:
        errors:
          status:
          - 502
          - 504
          service: gateway-api
          query: /error?status={status}&url={url}
    routers:
      dashboard:
        entryPoints:
        - websecure
        rule: PathPrefix(`/_sxgate/{CommonName}/traefik`)
        service: api@internal
        tls: {}
      catch-all:
        entryPoints:
        - web
        rule: HostRegexp(`^.*$`)
        priority: 1
        service: gateway-api
      catch-all-tls:
        entryPoints:
        - websecure
        rule: HostRegexp(`^.*$`)
        priority: 1
        service: gateway-api
        tls: {}
    services:
      gateway-api:
        loadBalancer:
          servers:
          - url: http://localhost:8080
          passHostHeader: true
          serversTransport: insecure
    serversTransports:
      insecure:
        insecureSkipVerify: true
        disableHTTP2: false
      insecure-disable-http2:
        insecureSkipVerify: true
        disableHTTP2: true
""";

    /// <summary>
    /// Only the exact token {CommonName} is replaced; {status} and {url} stay in the text for
    /// Traefik to fill. Example: "gw1" yields PathPrefix(`/_sxgate/gw1/traefik`).
    /// </summary>
    public static string GetBuildInConfig(string commonName)
    {
        return YamlDotNet.Replace("{CommonName}", commonName);
    }
}
