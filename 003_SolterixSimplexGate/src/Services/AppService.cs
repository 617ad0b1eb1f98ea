using System.Reflection;

namespace Solterix.SimplexGate.Services;

public static class AppService
{
    /// <summary>
    /// The version of the running program, e.g. 25.0.18.
    /// </summary>
    public static string Version => (Assembly.GetEntryAssembly() ?? typeof(AppService).Assembly).GetName().Version!.ToString(3);
}
