/*
 * Drives SettingsControl in real WinForms. The control shows values from AppSettings.Current, and
 * SaveSettings writes edited values back to the settings file. The install button on the WireGuard
 * tab reports a failing installer through dialogs. Controls are looked up by their designer names.
 */
using System.Windows.Forms;
using GatewayUI.Controls.Settings;
using GatewayUI.Settings;

namespace GatewayUI.Tests;

/// <summary>
/// Needs an X display (Xvfb in CI).
/// </summary>
public class SettingsControlTests : InFolder
{
    /// <summary>
    /// Searches the whole control tree and expects exactly one match, so a renamed or duplicated
    /// control fails the test.
    /// </summary>
    private static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

    [Fact]
    public void LoadsAndSavesThePortsLogLevelAndAccessLogThroughTheSettings()
    {
        // Saving writes under cfg in the test's own folder, so the folder must exist first.
        Directory.CreateDirectory("cfg");
        AppSettings.Current.Gateway.ApiKey = string.Empty;
        AppSettings.Current.Traefik.HttpPort = 6080;
        AppSettings.Current.Traefik.LogLevel = "warn";
        AppSettings.Current.Traefik.AccessLog = false;
        AppSettings.Current.Kestrel.SetHttpPort(6088);
        using var control = new SettingsControl();

        // Creating the control fills its fields from the settings without showing a form.
        control.CreateControl();

        Assert.Equal(6080, Find<NumericUpDown>(control, "numericUpDownTraefikHttpPort").Value);
        Assert.Equal(6088, Find<NumericUpDown>(control, "numericUpDownServicePort").Value);
        // "warn" selects index 3, and index 5 is saved as "DEBUG", so the order of the combo box
        // items decides the stored level.
        Assert.Equal(3, Find<ComboBox>(control, "comboBoxTraefikLogLevel").SelectedIndex);

        Find<NumericUpDown>(control, "numericUpDownTraefikHttpsPort").Value = 6443;
        Find<ComboBox>(control, "comboBoxTraefikLogLevel").SelectedIndex = 5;
        Find<CheckBox>(control, "checkBoxEnableAccessLog").Checked = true;
        Find<NumericUpDown>(control, "numericUpDownServicePort").Value = 7088;
        control.SaveSettings();
        // Reloading from disk proves the values reached the file; the HTTP port keeps 6080 because
        // it was not edited.
        AppSettings.Load();

        Assert.Equal((6080, 6443, "DEBUG", true, "http://*:7088"),
            (AppSettings.Current.Traefik.HttpPort, AppSettings.Current.Traefik.HttpsPort, AppSettings.Current.Traefik.LogLevel,
                AppSettings.Current.Traefik.AccessLog, AppSettings.Current.Kestrel.Endpoints["Http"].Url));
    }

    [Fact]
    public void AWireguardInstallThatFailsIsReportedAsAnError()
    {
        // Puts the repository's stubs/bin folder, five levels above the test output, at the front
        // of PATH so its commands are found first.
        var bin = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "bin"));
        Environment.SetEnvironmentVariable("PATH", $"{bin}:{Environment.GetEnvironmentVariable("PATH")}");
        // Without it the msiexec stand-in fails.
        Environment.SetEnvironmentVariable("ProgramFiles", null);
        Directory.CreateDirectory("cfg");
        using var form = new Form();
        var control = new SettingsControl();
        form.Controls.Add(control);
        form.Show();
        // Selects the tab that holds the install button before it is clicked.
        Find<TabControl>(control, "tabControl").SelectedTab = Find<TabPage>(control, "tabPageWireguard");
        var titles = new List<string>();
        using var answer = new System.Windows.Forms.Timer { Interval = 100 };
        // Every 100 ms the timer answers each open modal dialog with Yes and records its title;
        // otherwise a modal dialog would block the test.
        answer.Tick += (_, _) =>
        {
            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
            {
                titles.Add(dialog.Text);
                dialog.DialogResult = DialogResult.Yes;
            }
        };
        answer.Start();

        // The click first shows a confirmation and then, when the install fails, an error dialog.
        // The loop pumps messages so the timer can fire, until both titles are seen or about five
        // seconds pass.
        Find<Button>(control, "buttonInstallWireguard").PerformClick();
        for (var i = 0; i < 100 && titles.Count < 2; i++)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }

        Assert.Equal(["Confirm", "Error"], titles);
    }
}
