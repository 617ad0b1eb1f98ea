/*
 * Builds a router rule expression from sets of hosts, exact paths and path prefixes. Each kind
 * becomes an OR group, and the non-empty groups are joined with AND in the order host, path,
 * prefix. Duplicates collapse because each kind is kept in a set.
 */
namespace Solterix.SimplexGate.Traefik;

public class TraefikRuleBuilder
{
   private HashSet<string>? _hosts;

   private HashSet<string>? _paths;

   private HashSet<string>? _pathPrefixes;

   public TraefikRuleBuilder AddHost(string host)
   {
      // Empty values are rejected, so no condition with empty backticks is ever produced.
      if (string.IsNullOrEmpty(host))
      {
         throw new Exception("Host must not be empty");
      }

      if (_hosts is null)
      {
         _hosts = new HashSet<string>();
      }

      _hosts.Add(host);

      return this;
   }

   public TraefikRuleBuilder AddPath(string path)
   {
      if (string.IsNullOrEmpty(path))
      {
         throw new Exception("Path must not be empty");
      }

      if (_paths is null)
      {
         _paths = new HashSet<string>();
      }

      _paths.Add(path);

      return this;
   }

   public TraefikRuleBuilder AddPathPrefix(string pathPrefix)
   {
      if (string.IsNullOrEmpty(pathPrefix))
      {
         throw new Exception("Path prefix must not be empty");
      }

      if (_pathPrefixes is null)
      {
         _pathPrefixes = new HashSet<string>();
      }

      _pathPrefixes.Add(pathPrefix);

      return this;
   }

   /// <summary>
   /// Example: hosts x and y plus prefix /api give the host group (Host(`x`) || Host(`y`)), no path
   /// group, and PathPrefix(`/api`). These are joined as ((Host(`x`) || Host(`y`)) &amp;&amp;
   /// PathPrefix(`/api`)). With nothing added the result is null, which TraefikRouterBuilder.Build
   /// rejects as a missing rule.
   /// </summary>
   public string Build()
   {
      var conditions = new List<string>();

      var hostConditions = GetHostConditions();
      if (!string.IsNullOrEmpty(hostConditions))
      {
         conditions.Add(hostConditions);
      }

      var pathConditions = GetPathConditions();
      if (!string.IsNullOrEmpty(pathConditions))
      {
         conditions.Add(pathConditions);
      }

      var pathPrefixConditions = GetPathPrefixConditions();
      if (!string.IsNullOrEmpty(pathPrefixConditions))
      {
         conditions.Add(pathPrefixConditions);
      }

      return CreateAndCondition(conditions);
   }

   private string? GetHostConditions()
   {
      var hostConditions = _hosts?
         .Select(host => $"Host(`{host}`)")
         .ToList() ?? new List<string>();

      return CreateOrCondition(hostConditions);
   }

   private string? GetPathConditions()
   {
      var pathConditions = _paths?
          .Select(path => $"Path(`{path}`)")
          .ToList() ?? new List<string>();

      return CreateOrCondition(pathConditions);
   }

   private string? GetPathPrefixConditions()
   {
      var pathPrefixConditions = _pathPrefixes?
         .Select(pathPrefix => $"PathPrefix(`{pathPrefix}`)")
         .ToList() ?? new List<string>();

      return CreateOrCondition(pathPrefixConditions);
   }

   /// <summary>
   /// A single element is returned bare and zero elements give null; only two or more are wrapped
   /// in parentheses, so a lone condition never gains extra brackets.
   /// </summary>
   private string? CreateAndCondition(List<string> rules)
   {
      return rules.Count >= 2
         ? $"({string.Join(" && ", rules)})"
         : rules.FirstOrDefault();
   }

   private string? CreateOrCondition(List<string> rules)
   {
      return rules.Count >= 2
         ? $"({string.Join(" || ", rules)})"
         : rules.FirstOrDefault();
   }
}
