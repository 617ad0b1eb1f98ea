/*
 * Colors for a log entry; a new instance is black on transparent.
 */
using System.Drawing;

namespace GatewayUI.Log.Models;

public class LogEntryColor
{
    /// <summary>
    /// Shared presets: only the foreground changes, and the background is always transparent.
    /// </summary>
    public static readonly LogEntryColor Default = new LogEntryColor() { Foreground = Color.Black, Background = Color.Transparent };
    public static readonly LogEntryColor Debug   = new LogEntryColor() { Foreground = Color.Silver, Background = Color.Transparent };
    public static readonly LogEntryColor Info    = new LogEntryColor() { Foreground = Color.DarkGreen, Background = Color.Transparent };
    public static readonly LogEntryColor Warning = new LogEntryColor() { Foreground = Color.DarkOrange, Background = Color.Transparent };
    public static readonly LogEntryColor Error   = new LogEntryColor() { Foreground = Color.DarkRed, Background = Color.Transparent };
    
    /// <summary>
    /// These defaults match Default, so a plain new LogEntryColor draws the same as that preset.
    /// </summary>
    public Color Foreground { get; set; } = Color.Black;
    public Color Background { get; set; } = Color.Transparent;
}
