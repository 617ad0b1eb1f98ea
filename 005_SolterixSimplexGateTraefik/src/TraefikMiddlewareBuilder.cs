/*
 * Produces one named TraefikMiddleware that sets a single custom header, either on requests or on
 * responses. Each Use method replaces the whole pending middleware, so only the last one called is
 * built.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikMiddlewareBuilder
{
   public string Name { get; }

   private TraefikMiddleware? _middleware;

   public TraefikMiddlewareBuilder(string name)
   {
      Name = name;
   }

   public TraefikMiddlewareBuilder UseRedirectPathMiddleware(string defaultPath)
   {
      _middleware = new TraefikMiddleware
      {
         Headers = new TraefikHeadersMiddleware
         {
            CustomRequestHeaders = new Dictionary<string, string>
            {
               {"x-sxgate-default-redirect-path", defaultPath}
            }
         }
      };

      return this;
   }

   public TraefikMiddlewareBuilder UseWwwAuthenticateHeaderMiddleware(string headerValue)
   {
      _middleware = new TraefikMiddleware
      {
         Headers = new TraefikHeadersMiddleware
         {
            CustomResponseHeaders = new Dictionary<string, string>
            {
               {"Www-Authenticate", headerValue}
            }
         }
      };

      return this;
   }

   public TraefikMiddleware Build()
   {
      // Build throws if no Use method has run; repeated Build calls return the same instance.
      if (_middleware == null)
      {
         throw new Exception("No middleware configured");
      }

      return _middleware;
   }
}
