/*
 * Drives the gateway's main window. On load it attaches to a log file watcher, shows the gateway
 * service's state and checks for updates. A timer set to two seconds keeps refreshing that state,
 * which enables only the buttons that fit it. Start, Stop and Restart, and a restart offered after
 * Save, all go through ControlService. ControlService checks registration, shows errors in a
 * message box and refreshes the status afterwards. Log entries arrive through the watcher's
 * collection events and are moved to the UI thread before being appended.
 */
using System.Collections.Specialized;

using GatewayUI.Helpers;
using GatewayUI.Log.DataStore;
using GatewayUI.Log.Models;
using GatewayUI.Services;
using GatewayUI.Settings;
using GatewayUI.Updates;

namespace GatewayUI.Forms;

/// <summary>
/// The main window: the settings, the gateway service's status and controls, its log and the update
/// state.
/// </summary>
public partial class MainForm : Form
{
    private readonly GatewayServiceController _serviceController = new();
    private readonly LogFileWatcher _logFileWatcher = new();

    public MainForm()
    {
        InitializeComponent();

        Text = $"{Application.ProductName} {AppVersion.GetVersion()}";
    }

    private async void MainForm_Load(object sender, EventArgs e)
    {
        // The watcher raises the last lines of the file on this thread and later ones on a worker thread.
        _logFileWatcher.Entries.CollectionChanged += LogEntries_CollectionChanged;
        // The handler is attached before the file is set, so that the entries raised while setting
        // it are not missed.
        _logFileWatcher.SetLogFile(Path.Combine(Constants.LogFilePath, "gateway.log"));

        RefreshServiceStatus();

        labelUpdate.Text = "Checking for updates ...";
        // The await returns to the UI thread, so the label can be set after it and the window
        // stays responsive during the check.
        await UpdateManager.Current.RefreshUpdateInfo(AppSettings.Current.Gateway.ControllerUrl);
        labelUpdate.Text = GetUpdateText(UpdateManager.Current);
    }

    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        _logFileWatcher.Dispose();
    }

    private static string GetUpdateText(UpdateManager updateManager)
    {
        // A recorded failure of the last refresh is reported in place of the update info.
        if (updateManager.LastRefreshException is { } exception)
            return $"Update check failed: {exception.Message}";

        return updateManager.UpdateInfo.UpdateAvailable
            ? $"Version {updateManager.UpdateInfo.LatestVersion} is available"
            : "The gateway is up to date";
    }

    private void LogEntries_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Events without new items, such as a reset or a removal, are ignored, so the list is
        // never cleared or shortened here.
        if (e.NewItems == null)
            return;

        // Copied before queueing, so the deferred call does not depend on the event arguments.
        var entries = e.NewItems.Cast<LogModel>().ToList();
        if (InvokeRequired)
        {
            // BeginInvoke only queues the work, so the watcher's worker thread does not wait for
            // the UI.
            BeginInvoke(new Action(() => AddLogEntries(entries)));
        }
        else
        {
            AddLogEntries(entries);
        }
    }

    private void AddLogEntries(List<LogModel> entries)
    {
        foreach (var entry in entries)
        {
            var lvi = new ListViewItem(
                [
                    entry.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    entry.LogLevel.ToString(),
                    entry.Message ?? string.Empty
                ]);

            // A transparent background keeps the list's own.
            lvi.ForeColor = entry.Color.Foreground;
            lvi.BackColor = entry.Color.Background.A == 0 ? listViewLog.BackColor : entry.Color.Background;

            listViewLog.Items.Add(lvi);
        }

        // Scrolls to the newest line after each batch; the guard avoids index -1 on an empty list.
        if (listViewLog.Items.Count > 0)
            listViewLog.EnsureVisible(listViewLog.Items.Count - 1);
    }

    private void timerServiceStatus_Tick(object sender, EventArgs e)
    {
        RefreshServiceStatus();
    }

    private void RefreshServiceStatus()
    {
        try
        {
            _serviceController.Refresh();
        }
        catch (Exception)
        {
            // A service that is not installed can't be refreshed; its status reads NotInstalled.
        }

        var status = _serviceController.Status;

        labelServiceStatusValue.Text = status.ToString();
        // Start needs Stopped and Stop or Restart need Running; any other state, such as
        // NotInstalled, disables all three.
        buttonStart.Enabled = status == ServiceStatus.Stopped;
        buttonStop.Enabled = status == ServiceStatus.Running;
        buttonRestart.Enabled = status == ServiceStatus.Running;
    }

    private void buttonStart_Click(object sender, EventArgs e)
    {
        ControlService(_serviceController.Start);
    }

    private void buttonStop_Click(object sender, EventArgs e)
    {
        // Stopping skips the registration check, so a running service can be stopped even with
        // incomplete settings.
        ControlService(_serviceController.Stop, requiresRegistration: false);
    }

    private void buttonRestart_Click(object sender, EventArgs e)
    {
        ControlService(_serviceController.Restart);
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
        try
        {
            settingsControl.SaveSettings();
        }
        catch (Exception ex)
        {
            MsgBox.ShowError(ex);
            return;
        }

        // The restart is offered only while the service runs and still passes through the
        // registration check.
        if (_serviceController.Status == ServiceStatus.Running
            && MsgBox.Confirm("The settings were saved. Do you want to restart the gateway service now, so that it uses them?", "Confirm"))
        {
            ControlService(_serviceController.Restart);
        }
    }

    /// <summary>
    /// Starting the service needs a registered gateway, since the service can do nothing without
    /// its api key.
    /// </summary>
    private void ControlService(Action action, bool requiresRegistration = true)
    {
        if (requiresRegistration && !AppSettings.IsComplete())
        {
            MsgBox.ShowInfo("Please register the gateway first.", "Information");
            return;
        }

        try
        {
            Cursor = Cursors.WaitCursor;
            action();
        }
        catch (Exception ex)
        {
            MsgBox.ShowError(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            // Run in finally, so the cursor is reset and the buttons show the actual state even
            // after a failed action.
            RefreshServiceStatus();
        }
    }
}
