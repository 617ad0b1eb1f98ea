/*
 * Collects the parts of one named router, and Build turns them into a TraefikHttpRouter that
 * AddRouter in TraefikWebServiceConfig stores under Name. Entry points and middlewares are kept in
 * sets, so adding the same name twice has no effect. The rule string can come from
 * TraefikRuleBuilder.Build.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikRouterBuilder
{
   public string Name { get; }

   private HashSet<string>? _entrypoints;

   private string? _serviceName;

   private string? _rule;

   private HashSet<string>? _middlewares;

   private TraefikHttpRouterTls? _traefikHttpRouterTls;

   /// <summary>
   /// Created up front and shared by every Build, so the router always carries an observability
   /// section, with false flags unless they are enabled.
   /// </summary>
   private readonly TraefikHttpRouterObservability _traefikHttpRouterObservability = new();

   public TraefikRouterBuilder(string name)
   {
      Name = name;
   }

   public TraefikRouterBuilder AddEntryPoint(string entrypoint)
   {
      // Empty names are rejected right away instead of at Build.
      if (string.IsNullOrEmpty(entrypoint))
      {
         throw new Exception("Entrypoint must not be empty");
      }

      if (_entrypoints is null)
      {
         _entrypoints = new HashSet<string>();
      }

      _entrypoints.Add(entrypoint);
      return this;
   }

   public TraefikRouterBuilder AddMiddleware(string middleware)
   {
      if (string.IsNullOrEmpty(middleware))
      {
         throw new Exception("Middleware must not be empty");
      }

      if (_middlewares is null)
      {
         _middlewares = new HashSet<string>();
      }

      _middlewares.Add(middleware);
      return this;
   }

   public TraefikRouterBuilder WithRule(string rule)
   {
      _rule = rule;
      return this;
   }

   public TraefikRouterBuilder UseService(string serviceName)
   {
      _serviceName = serviceName;
      return this;
   }

   public TraefikRouterBuilder UseTls()
   {
      // Only the presence of this empty object matters; if it is left null, the router's TLS entry
      // is omitted from the YAML.
      _traefikHttpRouterTls = new TraefikHttpRouterTls();
      return this;
   }

   public TraefikRouterBuilder EnableAccessLog()
   {
      _traefikHttpRouterObservability.AccessLogs = true;
      return this;
   }

   public TraefikRouterBuilder EnableMetrics()
   {
      _traefikHttpRouterObservability.Metrics = true;
      return this;
   }

   public TraefikRouterBuilder EnableTracing()
   {
      _traefikHttpRouterObservability.Tracing = true;
      return this;
   }

   public TraefikHttpRouter Build()
   {
      // Service and rule are the only required parts. If no entry points or middlewares were
      // added, they stay null and are left out of the YAML.
      if (string.IsNullOrEmpty(_serviceName))
      {
         throw new Exception("A service is required");
      }

      if (string.IsNullOrEmpty(_rule))
      {
         throw new Exception("A rule is required");
      }

      return new TraefikHttpRouter
      {
         EntryPoints = _entrypoints?.ToList(),
         Middlewares = _middlewares?.ToList(),
         Rule = _rule,
         Service = _serviceName,
         Tls = _traefikHttpRouterTls,
         Observability = _traefikHttpRouterObservability
      };
   }
}
