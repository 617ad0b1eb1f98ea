/*
 * Holds relative paths for the settings file and log folder as compile-time constants.
 */
namespace GatewayUI
{
    internal static class Constants
    {
        public const string SettingsFileName = @"cfg\settings.json";           // relative path
        public const string LogFilePath = @"log";                              // relative path
    }
}
