/*
 * A single log entry; Timestamp defaults to the local time when the entry is created.
 */
using Microsoft.Extensions.Logging;

namespace GatewayUI.Log.Models;

public class LogModel
{
    public DateTime Timestamp { get; set; } = DateTime.Now;
    public LogLevel LogLevel { get; set; } = LogLevel.Information;
    public string? Message { get; set; }
    public LogEntryColor Color { get; set; } = new LogEntryColor();
}
