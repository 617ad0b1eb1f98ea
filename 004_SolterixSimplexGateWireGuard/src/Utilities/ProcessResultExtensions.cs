/*
 * Writes a command's output to a logger, one Error entry per non-blank line; stdout lines come
 * first, then stderr lines tagged "(error)" after the command name.
 */
using Microsoft.Extensions.Logging;

namespace Solterix.SimplexGate.WireGuard.Utilities;

public static class ProcessResultExtensions
{
    public static void WriteToLog(this ProcessResult processResult, ILogger logger)
    {
        // Splitting on '\n' and trimming also drops the '\r' of CRLF output, so "a\r\nb" logs "a"
        // and "b".
        var standardOutput = processResult.StandardOutput.Split('\n').Select(x => x.Trim());
        foreach (var line in standardOutput)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                logger.LogError("[{Command}] {Line}", processResult.Command, line);
            }
        }
            
        var errorOutput = processResult.ErrorOutput.Split('\n').Select(x => x.Trim());
        foreach (var line in errorOutput)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                logger.LogError("[{Command} (error)] {Line}", processResult.Command, line);
            }
        }
    }
}
