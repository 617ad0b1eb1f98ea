/*
 * Turns a formatted log file into LogModel entries. SetLogFile starts a Tail on the file, each
 * raised line is parsed into timestamp, level and message, and entries are added under a
 * semaphore. The 50 initial lines arrive synchronously on the caller's thread, and later lines
 * arrive from Tail's worker task.
 */
using System.Collections.ObjectModel;
using GatewayUI.Helpers;
using GatewayUI.Log.Models;
using Microsoft.Extensions.Logging;

namespace GatewayUI.Log.DataStore;

// This class is used to make the formatted log file from traefik available in the log window
// as the logging of traefik is not done via our central logger.
internal class LogFileWatcher : ILogDataStore, IDisposable
{
    private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1);

    public ObservableCollection<LogModel> Entries { get; } = new();

    private readonly DataStoreLoggerConfiguration _dataStoreLoggerConfiguration = new();
    private Tail? _tail;

    public void SetLogFile(string fileName)
    {
        // Stops the previous tail before replacing it, so its worker no longer raises lines into
        // this list.
        _tail?.Stop();

        _tail = new Tail(fileName);
        _tail.Changed += OnChanged;

        _tail.Start(50);
    }

    private void OnChanged(object? sender,TailEventArgs ea)
    {
        // Example log line:
        // 2024-10-21 12:32:34.955 +02:00 [INF] some message
        var line = ea.Line.Trim();
        // Layout offsets: a 30-character timestamp, a space, then "[", a three-letter level at
        // 32–34, "]" and a space, so the message starts at 37; 38 characters is the shortest line
        // that has one message character.
        if (line.Length < 38)
        {
            return;
        }
        
        var timestampS = line[..30];
        // Lines whose first 30 characters do not parse as a date and time, such as continuation
        // lines, are dropped.
        if (!DateTimeOffset.TryParse(timestampS, out var dateTimeOffset))
        {
            return;
        }

        var priority = line.Substring(32, 3);
        // An unknown level code maps to None, which still has a color entry.
        var logLevel = ConvertLogLevel(priority);
        var message = line[37..];
        AddEntry(
            new LogModel
            {
               Timestamp = dateTimeOffset.DateTime,
               LogLevel = logLevel,
               Message = message,
               Color = GetColor(logLevel)
            }
        );
    }

    private LogEntryColor GetColor(LogLevel logLevel)
    {
        return _dataStoreLoggerConfiguration.Colors[logLevel];
    }

    private LogLevel ConvertLogLevel(string priority)
    {
        return priority switch
        {
            "TRC" => LogLevel.Trace,
            "DBG" => LogLevel.Debug,
            "INF" => LogLevel.Information,
            "WRN" => LogLevel.Warning,
            "ERR" => LogLevel.Error,
            "FTL" => LogLevel.Critical,
            _ => LogLevel.None
        };
    }

    public void Clear()
    {
        Semaphore.Wait();
        Entries.Clear();
        Semaphore.Release();
    }

    public void AddEntry(LogModel logModel)
    {
        Semaphore.Wait();
        Entries.Add(logModel);
        Semaphore.Release();
    }

    public void Dispose()
    {
        _tail?.Stop();
    }
}
