using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Members that newer .NET has and .NET Framework 4.8 lacks, for the calls the UI makes.
/// </summary>
internal static class NetFrameworkCompatibility
{
    private static readonly ConditionalWeakTable<TextBox, string> PlaceholderTexts = new();

    extension(TextBox textBox)
    {
        /// <summary>
        /// .NET Framework's TextBox draws no placeholder; the text is only kept.
        /// </summary>
        public string PlaceholderText
        {
            get => PlaceholderTexts.TryGetValue(textBox, out var text) ? text : string.Empty;
            set
            {
                PlaceholderTexts.Remove(textBox);
                PlaceholderTexts.Add(textBox, value);
            }
        }
    }

    extension(Application)
    {
        /// <summary>
        /// .NET Framework takes its DPI awareness from the application manifest; nothing is changed here.
        /// </summary>
        public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;
    }

    extension(Enum)
    {
        public static T Parse<T>(string value) where T : struct => (T)Enum.Parse(typeof(T), value);
    }

    extension(Process process)
    {
        public Task WaitForExitAsync() => Task.Run(process.WaitForExit);
    }

    extension(StreamReader reader)
    {
        public Task<string> ReadToEndAsync(CancellationToken cancellationToken) => reader.ReadToEndAsync();
    }

    extension(FileStream stream)
    {
        public Task DisposeAsync()
        {
            stream.Dispose();
            return Task.CompletedTask;
        }
    }
}

namespace System.Windows.Forms
{
    internal enum HighDpiMode
    {
        DpiUnaware,
        SystemAware,
        PerMonitor,
        PerMonitorV2,
        DpiUnawareGdiScaled
    }
}
