using System;

namespace Solterix.SimplexGate;

public static class KestrelHelper
{
    /// <summary>
    /// The port of a Kestrel endpoint url such as http://*:5088, http://+:80, http://[::]:5088 or
    /// http://localhost:5000; a url without a port gives its scheme's default, and null or empty gives 0.
    /// </summary>
    public static int GetPortFromEndpointUrl(string? url)
    {
        if (string.IsNullOrEmpty(url))
            return 0;

        // The wildcard hosts that Kestrel accepts are no valid host names for Uri.
        return new Uri(url!.Replace("://*", "://localhost").Replace("://+", "://localhost")).Port;
    }
}
