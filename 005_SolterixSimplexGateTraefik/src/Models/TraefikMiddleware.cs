/*
 * One named middleware entry with eight optional kinds of settings. TraefikMiddlewareBuilder fills
 * only Headers; every kind left unset stays null and is omitted from the YAML written by
 * TraefikYamlConfig.
 */
namespace Solterix.SimplexGate.Traefik.Models;

public class TraefikMiddleware
{
   public TraefikAddPrefixMiddleware? AddPrefix { get; set; }

   public TraefikErrorsMiddleware? Errors { get; set; }

   public TraefikHeadersMiddleware? Headers { get; set; }

   public TraefikForwardAuthMiddleware? ForwardAuth { get; set; }

   public TraefikRedirectSchemeMiddleware? RedirectScheme { get; set; }

   public TraefikReplacePathMiddleware? ReplacePath { get; set; }

   public TraefikReplacePathRegexMiddleware? ReplacePathRegex { get; set; }

   public TraefikRedirectRegexMiddleware? RedirectRegex { get; set; }
}
