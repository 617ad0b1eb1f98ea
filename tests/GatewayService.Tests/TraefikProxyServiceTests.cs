/*
 * Runs TraefikProxyService with a shell script as its executable and checks two things: the
 * command line it builds from TraefikOptions and the log level it gives each output line. The
 * script echoes its own arguments as a JSON info line. It then writes JSON lines of other levels,
 * a plain line and a stderr line, and finally sleeps so the process stays up until Stop is called.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Traefik;
using Solterix.SimplexGate.Traefik.Services;

namespace GatewayService.Tests;

public class TraefikProxyServiceTests
{
    /// <summary>
    /// Fixed ports and the DEBUG level let the test predict the exact argument string;
    /// ForwardAuthAddress is empty and no forward-auth argument appears in the expected line.
    /// </summary>
    private static TraefikProxyService Create(string executable, string configPath, LogCollector logs) => new(
        Options.Create(new TraefikOptions
        {
            Executable = executable, ConfigPath = configPath, HttpPort = 5080, HttpsPort = 5443, ApiPort = 5900,
            LogLevel = "DEBUG", AccessLog = true, ForwardAuthAddress = ""
        }),
        logs.CreateLogger<TraefikProxyService>());

    [Fact]
    public async Task StartsTheExecutableWithTheComputedArgumentsAndLogsItsLinesAtTheirLevels()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var script = Path.Combine(folder, "traefik.sh");
        await File.WriteAllTextAsync(script, """
            #!/bin/sh
            echo "{\"level\":\"info\",\"time\":\"2024-10-21T12:32:34+02:00\",\"message\":\"$*\"}"
            printf '%s\n' '{"level":"warn","time":"2024-10-21T12:32:34+02:00","message":"a warning"}'
            printf '%s\n' '{"level":"error","time":"2024-10-21T12:32:34+02:00","message":"hidden","error":"line one\nline two"}'
            printf '%s\n' '{"level":"odd","time":"2024-10-21T12:32:34+02:00","message":"strange"}'
            echo 'plain text'
            echo 'on stderr' >&2
            exec sleep 60
            """);
        // The service starts the script directly, so it must be executable; SetUnixFileMode ties
        // this test to Unix-like systems.
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var logs = new LogCollector();
        var service = Create(script, Path.Combine(folder, "config"), logs);

        // The base path passed here comes back as the --api.basePath argument.
        service.Start("/_sxgate/GW-TEST/traefik");
        // Waits for the six lines carrying the [Traefik prefix: info, warn, error, odd, plain and
        // stderr. exec makes sleep replace the shell, so the process keeps running until Stop.
        await Poll.Until(() => logs.Entries.Count(entry => entry.Message.StartsWith("[Traefik")) == 6);
        service.Stop();

        Assert.Contains((LogLevel.Information, "[Traefik] --api.basePath=/_sxgate/GW-TEST/traefik --entrypoints.traefik.address=:5900 "
            + "--entrypoints.web.address=:5080 --entrypoints.websecure.address=:5443 --log.noColor=true --log.format=json --log.level=DEBUG "
            + $"--accesslog=True --providers.file.directory={folder}/config --providers.file.watch=true"), logs.Entries);
        Assert.Contains((LogLevel.Warning, "[Traefik] a warning"), logs.Entries);
        // The error field is logged in place of the message, and its embedded newline becomes a
        // space.
        Assert.Contains((LogLevel.Error, "[Traefik] line one line two"), logs.Entries);
        // An unknown level is logged as a warning that names the level and the message.
        Assert.Contains((LogLevel.Warning, "[Traefik] Unknown log level: odd | strange]"), logs.Entries);
        // Stdout lines that are not JSON are kept at Debug, and stderr lines go to Error under
        // their own prefix.
        Assert.Contains((LogLevel.Debug, "[Traefik] plain text"), logs.Entries);
        Assert.Contains((LogLevel.Error, "[Traefik ERROR] on stderr"), logs.Entries);
    }

    /// <summary>
    /// An empty executable setting and a path that does not exist each make Start throw with these
    /// exact messages.
    /// </summary>
    [Theory]
    [InlineData("", "Unable to start traefix service. No traefik executable configured.")]
    [InlineData("/nonexistent/traefik", "Traefik executable not found: /nonexistent/traefik")]
    public void AMissingExecutableIsRefused(string executable, string message)
    {
        var service = Create(executable, Directory.CreateTempSubdirectory().FullName, new LogCollector());

        Assert.Equal(message, Assert.Throws<Exception>(() => service.Start()).Message);
    }
}
