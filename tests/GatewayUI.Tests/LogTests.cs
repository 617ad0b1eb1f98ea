/*
 * Checks reading log files as they grow. Tail first delivers the last lines of a file and then
 * each line appended later. LogFileWatcher parses service log lines into entries with a timestamp,
 * level, message and colours. Both work in the background, so the tests poll until the expected
 * lines arrive.
 */
using System.Drawing;
using GatewayUI.Helpers;
using GatewayUI.Log.DataStore;
using Microsoft.Extensions.Logging;

namespace GatewayUI.Tests;

public class LogTests : InFolder
{
    /// <summary>
    /// Polls every 50 ms for at most about five seconds (100 × 50 ms) and returns without failing;
    /// the assertions that follow report a timeout.
    /// </summary>
    private static void Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
    }

    [Fact]
    public void TailGivesTheLastLinesThenTheAppendedOnesOnceTheyAreComplete()
    {
        File.WriteAllText("some.log", "one\ntwo\nthree\nfour\n");
        var lines = new List<string>();
        var tail = new Tail("some.log");
        // The handler locks the list because the event may be raised from another thread while the
        // test reads it.
        tail.Changed += (_, e) => { lock (lines) lines.Add(e.Line); };

        // Start(2) has already delivered the last two existing lines when it returns, since the
        // assertion follows with no wait.
        tail.Start(2);
        Assert.Equal(["three", "four"], lines);

        // CRLF endings split the same as LF ones, with no carriage return left on the line.
        File.AppendAllText("some.log", "five\r\nsix\n");
        Until(() => lines.Count >= 4);
        // A line without its newline is held back; the pause gives Tail time to see the partial
        // text, and only the joined "seven" may arrive.
        File.AppendAllText("some.log", "sev");
        Thread.Sleep(300);
        File.AppendAllText("some.log", "en\n");
        Until(() => lines.Count >= 5);
        tail.Stop();

        Assert.Equal(["three", "four", "five", "six", "seven"], lines);
    }

    [Fact]
    public void WatcherTurnsServiceLogLinesIntoEntriesWithLevelAndColourAndDropsOthers()
    {
        // The short line and the line without a valid date are dropped, so three entries remain
        // once the appended error line is read.
        File.WriteAllLines("gateway.log",
        [
            "2024-10-21 12:32:34.955 +02:00 [INF] Configuration successfully received.",
            "short line",
            "not a date at all, but long enough to be read as one",
            "2024-10-21 12:32:35.001 +02:00 [WRN] Connection status: [Unavailable]. refused",
        ]);
        using var watcher = new LogFileWatcher();

        watcher.SetLogFile("gateway.log");
        File.AppendAllText("gateway.log", "2024-10-21 12:32:36.500 +02:00 [ERR] Error while requesting configuration\n");
        Until(() => watcher.Entries.Count == 3);

        // Information is black, Warning orange, and Error white on orange-red; the timestamp keeps
        // its milliseconds and loses the offset.
        Assert.Equal(
            [
                (new DateTime(2024, 10, 21, 12, 32, 34, 955), LogLevel.Information, "Configuration successfully received.", Color.Black),
                (new DateTime(2024, 10, 21, 12, 32, 35, 1), LogLevel.Warning, "Connection status: [Unavailable]. refused", Color.Orange),
                (new DateTime(2024, 10, 21, 12, 32, 36, 500), LogLevel.Error, "Error while requesting configuration", Color.White),
            ],
            watcher.Entries.Select(entry => (entry.Timestamp, entry.LogLevel, entry.Message, entry.Color.Foreground)));
        Assert.Equal(Color.OrangeRed, watcher.Entries[2].Color.Background);
    }
}
