/*
 * Builds a named TraefikServersTransport whose only setting is the skip-verify flag, which is
 * false unless set; AddServersTransport stores it under Name.
 */
using Solterix.SimplexGate.Traefik.Models;

namespace Solterix.SimplexGate.Traefik;

public class TraefikServersTransportBuilder
{
   public string Name { get; }

   private bool _insecureSkipVerify;

   public TraefikServersTransportBuilder(string name)
   {
      this.Name = name;
   }

   public TraefikServersTransportBuilder SetInsecureSkipVerify(bool insecureSkipVerify)
   {
      _insecureSkipVerify = insecureSkipVerify;

      return this;
   }

   public TraefikServersTransport Build()
   {
      return new TraefikServersTransport
      {
         InsecureSkipVerify = this._insecureSkipVerify,
      };
   }
}
