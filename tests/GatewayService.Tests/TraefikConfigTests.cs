/*
 * Checks the Traefik builders. It covers how the rule builder groups matchers, the YAML that
 * TraefikWebServiceConfig writes for routers, services, middlewares and servers transports, and
 * how the config refuses incomplete routers and services. The router builder names its middleware,
 * service and entry point by string, and the test defines each of those names so that the YAML
 * refers only to entries it contains.
 */
using Solterix.SimplexGate.Traefik;

namespace GatewayService.Tests;

public class TraefikConfigTests
{
    [Fact]
    public void RuleJoinsValuesOfOneKindWithOrAndTheKindsWithAnd()
    {
        // The two hosts form one OR group in parentheses, each path matcher is ANDed to that
        // group, and the whole rule is wrapped because it joins several parts.
        var rule = new TraefikRuleBuilder()
            .AddHost("a.example")
            .AddHost("b.example")
            .AddPath("/login")
            .AddPathPrefix("/api")
            .Build();

        Assert.Equal("((Host(`a.example`) || Host(`b.example`)) && Path(`/login`) && PathPrefix(`/api`))", rule);
        // A rule with a single matcher comes out bare, with no surrounding parentheses.
        Assert.Equal("PathPrefix(`/api`)", new TraefikRuleBuilder().AddPathPrefix("/api").Build());
    }

    [Fact]
    public void WebServiceConfigWritesTheYamlTraefikReadsAndLeavesNullFieldsOut()
    {
        var config = new TraefikWebServiceConfig();
        config.AddRouter(new TraefikRouterBuilder("shop")
            .AddEntryPoint("websecure")
            .AddMiddleware("shop-redirect")
            .WithRule(new TraefikRuleBuilder().AddHost("shop.example").Build())
            .UseService("shop")
            .UseTls());
        // The server URL, the host-header flag and the transport name all end up under
        // loadBalancer in the YAML below.
        config.AddService(new TraefikHttpServiceBuilder("shop")
            .AddServer("http://10.0.0.5:8080")
            .SetPassHostHeader(true)
            .WithServersTransport("insecure"));
        // The redirect-path middleware is written as a custom request header,
        // x-sxgate-default-redirect-path, and not as a redirect block.
        config.AddMiddleware(new TraefikMiddlewareBuilder("shop-redirect").UseRedirectPathMiddleware("/home"));
        config.AddServersTransport(new TraefikServersTransportBuilder("insecure").SetInsecureSkipVerify(true));

        var yaml = config.AsYaml();

        // Fields left null are left out. The router's observability flags and the transport's
        // disableHTTP2 still appear as false although the test never sets them. Line endings are
        // normalised on both sides so the comparison holds on any platform.
        Assert.Equal("""
            http:
              middlewares:
                shop-redirect:
                  headers:
                    customRequestHeaders:
                      x-sxgate-default-redirect-path: /home
              routers:
                shop:
                  entryPoints:
                  - websecure
                  middlewares:
                  - shop-redirect
                  rule: Host(`shop.example`)
                  service: shop
                  tls: {}
                  observability:
                    accessLogs: false
                    metrics: false
                    tracing: false
              services:
                shop:
                  loadBalancer:
                    passHostHeader: true
                    serversTransport: insecure
                    servers:
                    - url: http://10.0.0.5:8080
              serversTransports:
                insecure:
                  insecureSkipVerify: true
                  disableHTTP2: false

            """.ReplaceLineEndings("\n"), yaml.ReplaceLineEndings("\n"));
    }

    [Fact]
    public void ARouterWithoutServiceOrRuleIsRefused()
    {
        var config = new TraefikWebServiceConfig();

        // A router needs both a service and a rule, and a service without a server is also
        // refused; each case throws a plain Exception.
        Assert.Throws<Exception>(() => config.AddRouter(new TraefikRouterBuilder("no-service").WithRule("Host(`a`)")));
        Assert.Throws<Exception>(() => config.AddRouter(new TraefikRouterBuilder("no-rule").UseService("svc")));
        Assert.Throws<Exception>(() => config.AddService(new TraefikHttpServiceBuilder("no-server")));
        // None of the refused routers may have been added, so Routers is empty rather than partly
        // filled.
        Assert.Empty(config.Http.Routers!);
    }
}
