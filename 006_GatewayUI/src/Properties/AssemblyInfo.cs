// The other assembly attributes are in ThisAssembly.cs.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GatewayUI.Tests")]
