/*
 * Launches the configured proxy executable as a child process and relays its output into the
 * application's logger. Start validates the options, creates the configuration directory, builds a
 * command line from TraefikOptions and starts asynchronous reads of both output streams. Stop
 * kills the process, waits for it to exit and releases it. The _process field is the shared state:
 * it is non-null only while a launched process is held, so a second Start throws until Stop has
 * run. Standard output lines that are JSON objects are parsed and mapped to a log level; other
 * lines are logged as plain text.
 */
using System.Diagnostics;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Solterix.SimplexGate.Traefik.Services;

public class TraefikProxyService
{
   private readonly TraefikOptions _options;

   private readonly ILogger<TraefikProxyService> _logger;

   /// <summary>
   /// Null when nothing is running; RunTraefik sets it before launching, and Stop or a failed
   /// launch clears it.
   /// </summary>
   private Process? _process;

   /// <summary>
   /// Shared by every output line; case-insensitive matching lets lowercase JSON keys such as level
   /// and message bind to the PascalCase properties of TraefikLogEntry.
   /// </summary>
   private readonly JsonSerializerOptions _jsonSerializerOptions = new()
   {
      PropertyNameCaseInsensitive = true,
   };

   public TraefikProxyService(IOptions<TraefikOptions> options, ILogger<TraefikProxyService> logger)
   {
      // Options are read once here, so later configuration changes do not affect this service.
      _options = options.Value;
      _logger = logger;
   }

   /// <summary>
   /// Throws instead of returning a result: an empty Executable and a path with no file behind it
   /// both fail before any process is created.
   /// </summary>
   public void HasValidOptions()
   {
      if (string.IsNullOrEmpty(_options.Executable))
      {
         throw new Exception("Unable to start traefix service. No traefik executable configured.");
      }

      var executable = new FileInfo(_options.Executable);
      if (!executable.Exists)
      {
         throw new Exception("Traefik executable not found: " + executable.FullName);
      }
   }

   /// <summary>
   /// apiBasePath goes verbatim into the --api.basePath argument and defaults to the root path.
   /// </summary>
   public void Start(string apiBasePath = "/")
   {
      RunTraefik(apiBasePath);
      _logger.LogDebug("Traefik proxy service started with pid: {Pid}", _process?.Id);
   }

   public void Stop()
   {
      if (_process != null)
      {
         // Kill followed by WaitForExit makes sure the process has ended before its handle is
         // disposed and the field is cleared for the next Start.
         _process.Kill();
         _process.WaitForExit();
         _process.Dispose();
         _process = null;
      }

      _logger.LogDebug("Traefik proxy service stopped");
   }

   private void RunTraefik(string apiBasePath)
   {
      if (_process != null)
      {
         throw new Exception("Traefik proxy ist already running");
      }

      HasValidOptions();

      var executable = new FileInfo(_options.Executable);
      // Created up front so the directory passed in the file provider argument exists when the
      // process starts.
      var configDirectory = new DirectoryInfo(_options.ConfigPath);
      if (!configDirectory.Exists)
      {
         configDirectory.Create();
      }

      // Both streams must be redirected, with shell execution off, for the data events and the
      // BeginOutputReadLine and BeginErrorReadLine calls below to work.
      var startInfo = new ProcessStartInfo()
      {
         FileName = executable.FullName,
         Arguments = GetTraefikArguments(apiBasePath),
         UseShellExecute = false,
         RedirectStandardOutput = true,
         RedirectStandardError = true,
      };

      _process = new Process
      {
         StartInfo = startInfo,
      };

      // Handlers must be attached before the asynchronous reads begin below.
      _process.OutputDataReceived += StandardOutput;
      _process.ErrorDataReceived += StandardError;

      try
      {
         _process.Start();
      }
      catch
      {
         // A launch that fails leaves no process behind, so a later Start can try again.
         _process.Dispose();
         _process = null;
         throw;
      }

      // Reading starts only after Start succeeds; each completed line then raises the matching
      // event on a background thread.
      _process.BeginOutputReadLine();
      _process.BeginErrorReadLine();
   }

   private void StandardOutput(object sender, DataReceivedEventArgs e)
   {
      // Data is null once the stream closes; that final event is skipped rather than logged.
      var data = e.Data;
      if (data != null)
      {
         LogTraefikEntry(data);
      }
   }

   /// <summary>
   /// Lines starting with '{' are parsed as JSON log entries, and all other lines are logged at
   /// debug. Example: an entry with level info and a message containing a newline between a and b
   /// is logged at Information as "[Traefik] a b". Any exception, such as malformed JSON or a
   /// missing Time or Level, is caught and logged together with the raw line.
   /// </summary>
   private void LogTraefikEntry(string data)
   {
      try
      {
         if (data.StartsWith('{'))
         {
            var logEntry = JsonSerializer.Deserialize<TraefikLogEntry>(data, _jsonSerializerOptions);
            if (logEntry == null)
            {
               _logger.LogWarning("[Traefik] Unable to deserialize traefik log entry: {Data}", data);
               return;
            }

            var message = logEntry.GetMessage();

            // Matching is exact and case-sensitive, so only lowercase level names reach these
            // branches; trace is merged into debug, and fatal and panic into error.
            switch (logEntry.Level)
            {
               case "trace":
               case "debug":
                  _logger.LogDebug("[Traefik] {Message}", message);
                  break;

               case "info":
                  _logger.LogInformation("[Traefik] {Message}", message);
                  break;

               case "warn":
                  _logger.LogWarning("[Traefik] {Message}", message);
                  break;

               case "error":
               case "fatal":
               case "panic":
                  _logger.LogError("[Traefik] {Message}", message);
                  break;

               // Any other value, including an uppercase level name, still logs the message, as a
               // warning that includes the level.
               default:
                  _logger.LogWarning("[Traefik] Unknown log level: {Level} | {Message}]", logEntry.Level, message);
                  break;
            }
         }
         else
         {
            _logger.LogDebug("[Traefik] {Message}", data);
         }
      }
      catch (Exception e)
      {
         _logger.LogError(e, "Error while deserialize traefik log entry: {Data}", data);
      }
   }

   /// <summary>
   /// Each non-null standard error line is logged at error level without any JSON parsing.
   /// </summary>
   private void StandardError(object sender, DataReceivedEventArgs e)
   {
      if (e.Data != null)
      {
         _logger.LogError("[Traefik ERROR] {Data}", e.Data);
      }
   }

   private string GetTraefikArguments(string apiBasePath)
   {
      var configDirectory = new DirectoryInfo(_options.ConfigPath);

      // Example with default options and the root base path: the traefik, web and websecure entry
      // points listen on :9000, :80 and :443, with --log.level=INFO and --accesslog=False. The
      // JSON log format is what LogTraefikEntry parses from standard output. The quotes around the
      // directory keep a path containing spaces in one argument.
      var arguments = new List<string>
      {
         $"--api.basePath={apiBasePath}",
         $"--entrypoints.traefik.address=:{_options.ApiPort}",
         $"--entrypoints.web.address=:{_options.HttpPort}",
         $"--entrypoints.websecure.address=:{_options.HttpsPort}",
         $"--log.noColor=true",
         $"--log.format=json",
         $"--log.level={_options.LogLevel}",
         $"--accesslog={_options.AccessLog.ToString()}",
         $"--providers.file.directory=\"{configDirectory.FullName}\"",
         $"--providers.file.watch=true",
      };

      return String.Join(' ', arguments);
   }

   /// <summary>
   /// The required Time and Level make deserialization throw when either is missing;
   /// LogTraefikEntry catches that exception.
   /// </summary>
   private class TraefikLogEntry
   {
      public required DateTimeOffset Time { get; init; }

      public required string Level { get; init; }

      public string? Message { get; init; }

      public string? Error { get; init; }

      public string GetMessage()
      {
         // Error takes precedence over Message, and newlines are flattened so each entry stays on
         // one log line; if neither is present the result is empty.
         var message = Error ?? Message ?? string.Empty;
         return message.Replace('\n', ' ');
      }
   }
}
