/*
 * Binds the tab pages to the shared AppSettings.Current object. On Load the gateway, proxy, log
 * and service-port values are copied into the controls, and SaveSettings copies them back and
 * persists them with AppSettings.Save. The Wireguard buttons start WireguardSetup tasks and
 * disable their button while the task runs. Each task's result is marshalled back to the UI
 * thread, where the outcome is shown and RefreshWireguardStatus resets the label and both buttons
 * from the installed state. That status is also re-read whenever the Wireguard tab is selected.
 */
using GatewayUI.Helpers;
using GatewayUI.Settings;
using GatewayUI.Wireguard;

namespace GatewayUI.Controls.Settings;

public partial class SettingsControl : UserControl
{
    public SettingsControl()
    {
        InitializeComponent();
    }

    private void SettingsControl_Load(object sender, EventArgs e)
    {
        LoadSettings();
    }

    private void LoadSettings()
    {
        var config = AppSettings.Current;

        gatewaySetupControl.ControllerUrl = config.Gateway.ControllerUrl;
        gatewaySetupControl.CommonName = config.Gateway.CommonName;
        gatewaySetupControl.ApiKey = config.Gateway.ApiKey;

        numericUpDownTraefikHttpPort.Value = config.Traefik.HttpPort;
        numericUpDownTraefikHttpsPort.Value = config.Traefik.HttpsPort;
        numericUpDownTraefikApiPort.Value = config.Traefik.ApiPort;
        // Log level names map to combo indices in the same order as the designer's item list; an
        // unknown name selects ERROR (index 2).
        comboBoxTraefikLogLevel.SelectedIndex = GetTraefikLogLevelIndex(config.Traefik.LogLevel);
        checkBoxEnableAccessLog.Checked = config.Traefik.AccessLog;

        numericUpDownServicePort.Value = config.Kestrel.GetHttpPort();

        RefreshWireguardStatus();
    }

    /// <summary>
    /// Changes the shared AppSettings.Current instance in place before saving it; the 1 to 65535
    /// range of the up-down controls keeps the int casts within range.
    /// </summary>
    public void SaveSettings()
    {
        if (!IsConfigurationValid())
            throw new Exception("The configuration is invalid, please check the configuration.");

        var config = AppSettings.Current;

        config.Gateway.ControllerUrl = gatewaySetupControl.ControllerUrl;
        config.Gateway.CommonName = gatewaySetupControl.CommonName;
        config.Gateway.ApiKey = gatewaySetupControl.ApiKey;

        config.Traefik.HttpPort = (int)numericUpDownTraefikHttpPort.Value;
        config.Traefik.HttpsPort = (int)numericUpDownTraefikHttpsPort.Value;
        config.Traefik.ApiPort = (int)numericUpDownTraefikApiPort.Value;
        // SelectedIndex is -1 when nothing is selected, which falls to the default branch and
        // stores INFO.
        config.Traefik.LogLevel = GetTraefikLogLevelByIndex(comboBoxTraefikLogLevel.SelectedIndex);
        config.Traefik.AccessLog = checkBoxEnableAccessLog.Checked;

        config.Kestrel.SetHttpPort((int)numericUpDownServicePort.Value);

        AppSettings.Save();
    }

    private void tabControl_TabIndexChanged(object sender, EventArgs e)
    {
        // Re-reading on each selection makes the label and buttons show the current install state
        // when the tab opens, not only the state read at load.
        if (tabControl.SelectedTab == tabPageWireguard)
        {
            RefreshWireguardStatus();
        }
    }

    private bool IsConfigurationValid()
    {
        return true;
    }

    private int GetTraefikLogLevelIndex(string logLevel)
    {
        // ToUpper makes the match case-insensitive, so "debug" gives index 5.
        return logLevel.ToUpper() switch
        {
            "PANIC" => 0,
            "FATAL" => 1,
            "ERROR" => 2,
            "WARN" => 3,
            "INFO" => 4,
            "DEBUG" => 5,
            "TRACE" => 6,
            _ => 2
        };
    }

    private string GetTraefikLogLevelByIndex(int logLevelIndex)
    {
        // Indices outside 0 to 6 give INFO, while the reverse mapping defaults to ERROR.
        return logLevelIndex switch
        {
            0 => "PANIC",
            1 => "FATAL",
            2 => "ERROR",
            3 => "WARN",
            4 => "INFO",
            5 => "DEBUG",
            6 => "TRACE",
            _ => "INFO"
        };
    }

    private void buttonInstallWireguard_Click(object sender, EventArgs e)
    {
        if (!MsgBox.Confirm("Do you want to install wireguard now?", "Confirm"))
            return;

        Cursor = Cursors.WaitCursor;
        // The button stays disabled while the task runs, so a second click cannot start another
        // install; RefreshWireguardStatus later re-enables buttons from the actual state.
        buttonInstallWireguard.Enabled = false;

        // The continuation can run on a thread-pool thread, so control updates are sent through
        // Invoke whenever InvokeRequired is true.
        WireguardSetup.InstallWireguard().ContinueWith(t =>
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => AfterWireguardInstalled(t)));
            }
            else
            {
                AfterWireguardInstalled(t);
            }
        });
    }

    private void buttonUninstallWireguard_Click(object sender, EventArgs e)
    {
        if (!MsgBox.Confirm("Do you want to uninstall wireguard now?", "Confirm"))
            return;

        Cursor = Cursors.WaitCursor;
        buttonUninstallWireguard.Enabled = false;

        WireguardSetup.UninstallWireguard().ContinueWith(t =>
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => AfterWireguardUninstalled(t)));
            }
            else
            {
                AfterWireguardUninstalled(t);
            }
        });
    }

    private void AfterWireguardInstalled(Task<bool> install)
    {
        Cursor = Cursors.Default;

        ShowWireguardOutcome(install, "installed");
        
        RefreshWireguardStatus();
    }

    private void AfterWireguardUninstalled(Task<bool> uninstall)
    {
        Cursor = Cursors.Default;

        ShowWireguardOutcome(uninstall, "uninstalled");

        RefreshWireguardStatus();
    }

    /// <summary>
    /// A faulted task shows its exception, and a false result, such as a non-zero installer exit
    /// code, an error.
    /// </summary>
    private static void ShowWireguardOutcome(Task<bool> setup, string done)
    {
        // IsFaulted is checked first because reading Result on a faulted task throws an
        // AggregateException.
        if (setup.IsFaulted)
        {
            // GetBaseException unwraps the AggregateException so the inner error is shown.
            MsgBox.ShowError(setup.Exception!.GetBaseException());
        }
        else if (!setup.Result)
        {
            MsgBox.ShowError($"Wireguard could not be {done}");
        }
        else
        {
            MsgBox.ShowInfo($"Wireguard was successfully {done}", "Information");
        }
    }

    private void RefreshWireguardStatus()
    {
        var isInstalled = WireguardSetup.IsWireguardInstalled();

        labelWireguardInstalledValue.Text = isInstalled ? "Yes" : "No";
        // Only the button that applies to the current state is enabled: Install when absent,
        // Uninstall when present.
        buttonInstallWireguard.Enabled = !isInstalled;
        buttonUninstallWireguard.Enabled = isInstalled;
    }
}
