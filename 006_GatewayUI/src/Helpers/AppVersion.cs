using System.Diagnostics;

namespace GatewayUI.Helpers;

/// <summary>
/// Reports the version of the executables of this application.
/// </summary>
public static class AppVersion
{
    /// <summary>
    /// Reports the version of the executables of this application.
    /// </summary>
    /// <returns>The version string in the form <c>_major_._minor_._build_</c>.</returns>
    public static string GetVersion()
    {
        // Path.Combine returns the second argument unchanged when it is already rooted.
        var fileVersionInfo =
            FileVersionInfo.GetVersionInfo(Path.Combine(AppContext.BaseDirectory, Environment.GetCommandLineArgs()[0]));

        // Product parts 25, 0 and 18 give "25.0.18". The fourth part is dropped.
        return $"{fileVersionInfo.ProductMajorPart}.{fileVersionInfo.ProductMinorPart}.{fileVersionInfo.ProductBuildPart}";
    }
}
