/*
 * Records one finished command: its name, argument string, exit code and gathered output; exit
 * code zero counts as success and any other value as failure.
 */
namespace Solterix.SimplexGate.WireGuard.Utilities;

public class ProcessResult
{
    public required string Command { get; init; }
    public required string Arguments { get; init; }
    public required int ExitCode { get; init; }
    public required string StandardOutput { get; init; }
    public required string ErrorOutput { get; init; }
    public bool IsSuccess => ExitCode == 0;
    public bool IsFailed => ExitCode != 0;
}
