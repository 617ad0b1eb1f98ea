using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GatewayUI.Helpers;

/// <summary>
/// Polls the file and raises Changed per line. Initial lines arrive on the thread calling Start,
/// and later lines on a thread-pool thread.
/// </summary>
public class Tail
{
    private readonly string _fileName;
    private CancellationTokenSource? _cts;
    private Task? _workerTask;
    public event EventHandler<TailEventArgs>? Changed;
    private static readonly int PollInterval = 100;

    public Tail(string fileName)
    {
        this._fileName = fileName;
    }
    /// <summary>
    /// Byte offset already delivered to listeners.
    /// </summary>
    private long _prevLen = -1;
    
    public void Start(int numberOfInitialLines = 10)
    {
        _cts?.Dispose();
        _cts = new CancellationTokenSource();
        // If the file is absent now, it is read from byte 0 once it appears.
        _prevLen = 0;

        var fileInfo = new FileInfo(_fileName);
        if (fileInfo.Exists)
        {
            // Enqueue last lines of the file
            ReadInitialLines(numberOfInitialLines, _fileName).ForEach(OnChanged);
            // Monitoring resumes from this length, so the initial lines are not raised again.
            _prevLen = fileInfo.Length;
        }

        _workerTask = Task.Run(
                          async () => { await MonitorChanges(_cts.Token); },
                          _cts.Token);
    }

    public void Stop()
    {
        try
        {
            _cts?.Cancel();
            // Blocks until the worker loop ends. The cancelled Delay surfaces here as
            // AggregateException.
            _workerTask?.Wait();
        }
        catch (AggregateException)
        {
            // Expected when the worker task has been cancelled
        }
    }

    private async Task MonitorChanges(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await CheckForChanges(cancellationToken);
            }
            catch (IOException)
            {
                // For example the file was deleted after the exists check: tried again next poll.
            }
            await Task.Delay(PollInterval, cancellationToken);
        }
    }

    private async Task CheckForChanges(CancellationToken cancellationToken)
    {
        var fileInfo = new FileInfo(_fileName);
        if (!fileInfo.Exists || fileInfo.Length == _prevLen)
        {
            return;
        }

        // File has been truncated (for example by logrotate) => Start from beginning
        if (fileInfo.Length < _prevLen)
        {
            _prevLen = 0;
        }

        FileStream? iStream = null;
        try
        {
            // Sharing ReadWrite and Delete lets the writer keep appending, or replace the file,
            // while it is open.
            iStream = new FileStream(fileInfo.FullName, FileMode.Open
                , FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            // Skips what was already delivered.
            iStream.Position = _prevLen;
            using var sr = new StreamReader(iStream);
            var str = await sr.ReadToEndAsync(cancellationToken);
            // The last element follows the last '\n': empty, or a line the writer has not finished,
            // which is left for the next poll. TrimEnd removes a '\r'.
            var lines = str.Split('\n');
            foreach (var line in lines.Take(lines.Length - 1))
            {
                OnChanged(line.TrimEnd());
            }

            // Resumes where the read ended, which may be past the length checked above, less the
            // unfinished line.
            _prevLen = iStream.Position - sr.CurrentEncoding.GetByteCount(lines[lines.Length - 1]);
        }
        finally
        {
            if (iStream != null!)
            {
                await iStream.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Reads the whole file and keeps a sliding window. With N=3 over 5 lines, lines 3-5 are
    /// returned, and N=0 returns none.
    /// </summary>
    private static List<string> ReadInitialLines(int numberOLines, string path)
    {
        var lines = new List<string>();
        using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read|FileShare.Write|FileShare.Delete);
        using var sr = new StreamReader(fs);
        string? line;
        while ((line = sr.ReadLine()) != null)
        {
            lines.Add(line);
            if (lines.Count > numberOLines)
            {
                lines.RemoveAt(0);
            }
        }

        return lines;
    }

    private void OnChanged(string line)
    {
        Changed?.Invoke(this, new TailEventArgs { Line = line});
    }
}
