/*
 * Holds the application settings as one object that is saved to and loaded from a JSON file.
 * Current starts with defaults, Load replaces it, and Save writes it back.
 */
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GatewayUI.Settings;

internal class AppSettings
{
    /// <summary>
    /// Relative path, resolved against the current directory, which Program sets to the application
    /// directory.
    /// </summary>
    public const string SettingsFile = "cfg/settings.json";

    public static AppSettings Current { get; private set; } = new AppSettings();

    /// <summary>
    /// Relaxed escaping writes non-ASCII and HTML-sensitive characters as they are, and indentation
    /// keeps the file readable by hand.
    /// </summary>
    private static JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true
    };
    
    public GatewayOptions Gateway { get; set; } = new();
    public TraefikOptions Traefik { get; set; } = new();
    public KestrelOptions Kestrel { get; set; } = new();

    /// <summary>
    /// Only a non-empty Gateway.ApiKey is checked.
    /// </summary>
    public static bool IsComplete()
    {
        if (string.IsNullOrEmpty(Current.Gateway.ApiKey))
        {
            return false;
        }

        return true;
    }
    
    public static void Load()
    {
        // File.ReadAllText throws if the file is missing, so callers check that it exists first.
        // Default serializer options are used here, and they match the property names that Save
        // writes.
        var settings = JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(SettingsFile));
        
        // If deserialization returns null, use default settings
        Current = settings ?? new AppSettings();
       
    }

    public static void Save()
    {
        var settings = JsonSerializer.Serialize(Current, _jsonOptions);
        File.WriteAllText(SettingsFile, settings);
    }
}

internal class GatewayOptions
{
    /// <summary>
    /// Gateway settings whose defaults are empty strings, except for a preset controller URL.
    /// </summary>
    public string CommonName { get; set; } = "";
    public string ApiKey { get; set; } = string.Empty;
    public string ControllerUrl { get; set; } = "https://controller.gateway.example";
}
