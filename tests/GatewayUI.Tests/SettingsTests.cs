/*
 * Checks the settings life cycle through Program's private InitializeAppSettings, called by
 * reflection. A first run writes cfg/settings.json with defaults, a later run loads saved values,
 * and a malformed file throws and is left unchanged. InFolder gives each test a fresh current
 * folder. Parallel runs are turned off for the whole assembly because the process shares the
 * current folder and AppSettings.Current.
 */
using System.Reflection;
using GatewayUI;
using GatewayUI.Settings;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GatewayUI.Tests;

/// <summary>
/// Runs each test in a folder of its own, as the UI runs in its install folder.
/// </summary>
public abstract class InFolder : IDisposable
{
    /// <summary>
    /// Read at construction, before the folder changes, so Dispose can restore it.
    /// </summary>
    private readonly string _previous = Directory.GetCurrentDirectory();

    protected InFolder()
    {
        // A random name under the temp folder gives each test its own empty folder.
        var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
    }

    public void Dispose() => Directory.SetCurrentDirectory(_previous);

    /// <summary>
    /// Invoke wraps any exception in TargetInvocationException, which the malformed-settings test
    /// unwraps.
    /// </summary>
    protected static void InitializeAppSettings()
        => typeof(Program).GetMethod("InitializeAppSettings", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, null);
}

public class SettingsTests : InFolder
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndTheNextStartLoadsWhatWasSaved()
    {
        InitializeAppSettings();

        Assert.True(File.Exists(Path.Combine("cfg", "settings.json")));
        // The defaults alone do not count as complete; once an API key is saved they do.
        Assert.False(AppSettings.IsComplete());

        AppSettings.Current.Gateway.ApiKey = "gwak-1";
        AppSettings.Current.Traefik.HttpPort = 6080;
        AppSettings.Current.Kestrel.SetHttpPort(6088);
        AppSettings.Save();
        // Clearing the key in memory shows that the next initialisation reloads it from the file.
        AppSettings.Current.Gateway.ApiKey = string.Empty;

        InitializeAppSettings();

        Assert.True(AppSettings.IsComplete());
        Assert.Equal(6080, AppSettings.Current.Traefik.HttpPort);
        Assert.Equal("http://*:6088", AppSettings.Current.Kestrel.Endpoints["Http"].Url);
        Assert.Equal(6088, AppSettings.Current.Kestrel.GetHttpPort());
    }

    [Fact]
    public void MalformedSettingsThrowAndStayAsTheyAre()
    {
        Directory.CreateDirectory("cfg");
        File.WriteAllText(Path.Combine("cfg", "settings.json"), "{ broken");

        var exception = Assert.Throws<TargetInvocationException>(InitializeAppSettings);

        Assert.IsAssignableFrom<System.Text.Json.JsonException>(exception.InnerException);
        // The broken file must survive unchanged, so a failed load does not overwrite it with
        // defaults.
        Assert.Equal("{ broken", File.ReadAllText(Path.Combine("cfg", "settings.json")));
    }
}
