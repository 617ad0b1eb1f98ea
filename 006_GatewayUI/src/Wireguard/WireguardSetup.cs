/*
 * Checks for, silently installs and silently uninstalls a VPN client by running msiexec on an MSI
 * package.
 */
using System.Diagnostics;

namespace GatewayUI.Wireguard;

public static class WireguardSetup
{
  public static bool IsWireguardInstalled()
    {
        var programFiles = Environment.GetEnvironmentVariable("ProgramFiles");
        // Without the ProgramFiles variable there is nowhere to look, so the client counts as not
        // installed.
        if (programFiles == null) return false;

        var wireGuardDir = Path.Combine(programFiles, "Wireguard");
        var confName = Path.Combine(wireGuardDir, $"wireguard.exe");
        // Presence of the executable in its folder under Program Files is the only test.
        return File.Exists(confName);
    }

    public static async Task<bool> InstallWireguard()
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = "msiexec",
            Arguments = "/i wireguard-amd64-0.5.3.msi DO_NOT_LAUNCH=1 /qn /norestart"
        };

        using var process = Process.Start(startInfo);
        // Process.Start may return null, which is reported as failure.
        if (process != null)
        {
            await process.WaitForExitAsync();
            // Only exit code 0 counts as success.
            return process.ExitCode == 0;
        }

        return false;
    }

    public static async Task<bool> UninstallWireguard()
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = "msiexec",
            Arguments = "/x wireguard-amd64-0.5.3.msi /qn /norestart"
        };

        using var process = Process.Start(startInfo);
        if (process != null)
        {
            await process.WaitForExitAsync();
            return process.ExitCode == 0;
        }

        return false;
    }
}
