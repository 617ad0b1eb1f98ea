/*
 * Runs external commands and gathers their exit code and output into a ProcessResult. Both
 * variants redirect stdout and stderr, read them line by line through events, write any input to
 * stdin and close it, then wait for exit. ExecuteAsync adds an optional timeout and keeps line
 * breaks; Execute blocks the calling thread. QuoteArgument makes the single arguments the utility
 * classes put into argument strings.
 */
using System.Diagnostics;
using System.Text;

namespace Solterix.SimplexGate.WireGuard.Utilities;

internal class ProcessHelper
{
    /// <summary>
    /// A zero timeout means the wait has no limit.
    /// </summary>
    public static Task<ProcessResult> ExecuteAsync(string command, string arguments, string? input = null)
    {
        return ExecuteAsync(command, arguments, input, TimeSpan.Zero);
    }
        
    /// <summary>
    /// Writes any input to stdin and waits for exit. With a non-zero timeout the wait is cancelled
    /// when it expires: the process is killed, and WaitForExitAsync throws instead of returning a
    /// result.
    /// </summary>
    public static async Task<ProcessResult> ExecuteAsync(string command, string arguments, string? input, TimeSpan timeout)
    {
        var standardOutput = new StringBuilder();
        var errorOutput = new StringBuilder();
            
        var startInfo = new ProcessStartInfo
        {
            FileName = command,
            Arguments = arguments,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            RedirectStandardInput = input != null
        };
            
        using var process = new Process
        {
            StartInfo = startInfo
        };

        process.OutputDataReceived += (sender, e) =>
        {
            // Null Data marks the end of the stream and is skipped, so no extra empty line is
            // appended.
            if (e.Data == null)
            {
                return;
            }
                
            standardOutput.AppendLine(e.Data);
        };

        process.ErrorDataReceived += (sender, e) =>
        {
            if (e.Data == null)
            {
                return;
            }
                
            errorOutput.AppendLine(e.Data);
        };
            
        process.Start();
        // Reading begins only after Start; draining both streams through events keeps either pipe
        // from filling up and stalling the child.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
            
        if (input != null)
        {
            await process.StandardInput.WriteAsync(input);
            // Closing stdin signals end of input, which a command reading until end of input needs
            // before it can finish.
            process.StandardInput.Close();
        }

        if (timeout != TimeSpan.Zero)
        {
            using var cts = new CancellationTokenSource();
            cts.CancelAfter(timeout);
            try
            {
                await process.WaitForExitAsync(cts.Token);
            }
            catch (OperationCanceledException)
            {
                // Kill(true) ends the whole process tree, and the rethrow gives the caller
                // OperationCanceledException instead of a result.
                process.Kill(true);
                throw;
            }
        }
        else
        {
            await process.WaitForExitAsync();
        }
            
        return new ProcessResult
        {
            Command = command,
            Arguments = arguments,
            ExitCode = process.ExitCode,
            StandardOutput = standardOutput.ToString(),
            ErrorOutput = errorOutput.ToString()
        };
    }

    public static ProcessResult Execute(string command, string arguments, string? input = null)
    {
        var standardOutput = new StringBuilder();
        var errorOutput = new StringBuilder();
            
        var startInfo = new ProcessStartInfo
        {
            FileName = command,
            Arguments = arguments,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            RedirectStandardInput = input != null
        };
            
        using var process = new Process
        {
            StartInfo = startInfo
        };
            
        // Lines are appended with no line breaks, so output spanning several lines comes back
        // joined: "a" then "b" gives "ab".
        process.OutputDataReceived += (sender, e) =>
        {
            standardOutput.Append(e.Data);
        };

        process.ErrorDataReceived += (sender, e) =>
        {
            errorOutput.Append(e.Data);
        };

        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
            
        if (input != null)
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
        }
            
        process.WaitForExit();
            
        return new ProcessResult
        {
            Command = command,
            Arguments = arguments,
            ExitCode = process.ExitCode,
            StandardOutput = standardOutput.ToString(),
            ErrorOutput = errorOutput.ToString()
        };
    }

    /// <summary>
    /// Wraps a value in double quotes, escaping so it stays one argument: a"b becomes "a\"b",
    /// C:\dir\ becomes "C:\dir\\", and null becomes "".
    /// </summary>
    public static string QuoteArgument(string value)
    {
        var builder = new StringBuilder("\"");
        var backslashes = 0;

        foreach (var c in value ?? string.Empty)
        {
            if (c == '\\')
            {
                backslashes++;
                continue;
            }

            // Pending backslashes are written before each other character: n stay n, but before a
            // quote they become 2n+1, so one backslash then a quote gives three backslashes and
            // the quote.
            builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
            builder.Append(c);
            backslashes = 0;
        }

        // Trailing backslashes are doubled so the closing quote isn't read as escaped.
        builder.Append('\\', backslashes * 2);
        builder.Append('"');
        return builder.ToString();
    }
}
