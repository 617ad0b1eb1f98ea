/*
 * Endpoint URLs by name, with helpers that read and write the port of the "Http" entry.
 */
using Solterix.SimplexGate;
using System.Collections.Generic;

namespace GatewayUI.Settings
{
    public class KestrelOptions
    {
        public Dictionary<string, EndpointOptions> Endpoints { get; set; } = new()
        {
            { "Http", new EndpointOptions { Url = "http://*:5088" } },
        };

        public int GetHttpPort()
        {
            // Throws KeyNotFoundException if the "Http" key has been removed, for example by a
            // loaded settings file.
            return KestrelHelper.GetPortFromEndpointUrl(Endpoints["Http"].Url);
        }

        public void SetHttpPort(int port)
        {
            Endpoints["Http"].Url = $"http://*:{port}";
        }
    }

    // Represents an individual endpoint configuration
    public class EndpointOptions
    {
        public required string Url { get; set; }
    }
}
