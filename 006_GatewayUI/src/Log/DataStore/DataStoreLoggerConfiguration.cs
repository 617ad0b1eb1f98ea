/*
 * Maps each log level to the colors used to show its entries.
 */
using GatewayUI.Log.Models;
using Microsoft.Extensions.Logging;

namespace GatewayUI.Log.DataStore;

public class DataStoreLoggerConfiguration
{
    /// <summary>
    /// Every LogLevel value, None included, has a key, so indexing by any of them finds an entry;
    /// Information and None use LogEntryColor's defaults of black on transparent.
    /// </summary>
    public Dictionary<LogLevel, LogEntryColor> Colors { get; } = new()
    {
        [LogLevel.Trace] = new LogEntryColor { Foreground = Color.Gray },
        [LogLevel.Debug] = new LogEntryColor { Foreground = Color.DarkGray },
        [LogLevel.Information] = new LogEntryColor(),
        [LogLevel.Warning] = new LogEntryColor { Foreground = Color.Orange },
        [LogLevel.Error] = new LogEntryColor { Foreground = Color.White, Background = Color.OrangeRed },
        [LogLevel.Critical] = new LogEntryColor { Foreground = Color.White, Background = Color.Red },
        [LogLevel.None] = new LogEntryColor()
    };
}
