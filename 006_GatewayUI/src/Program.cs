using GatewayUI.Forms;
using GatewayUI.Helpers;

namespace GatewayUI;

static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        try
        {
            // Must come before loading settings: SettingsFile is relative, so this anchors it
            // beside the executable.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            InitializeAppSettings();
        }
        catch (Exception e)
        {
           // Settings failures such as malformed JSON end the app before any form opens.
           MsgBox.ShowError(e);
           return;
        }

        // To customize application configuration such as set high DPI settings or default font,
        // see https://aka.ms/applicationconfiguration.
        ApplicationConfiguration.Initialize();
        Application.Run(new MainForm());
    }

    private static void InitializeAppSettings()
    {
        // Path.GetDirectoryName of the relative path is "cfg", never null.
        Directory.CreateDirectory(Path.GetDirectoryName(Settings.AppSettings.SettingsFile)!);

        if (File.Exists(Settings.AppSettings.SettingsFile))
        {
            Settings.AppSettings.Load();
            return;
        }
        
        // First run writes the defaults, and an empty ApiKey makes IsComplete report false.
        Settings.AppSettings.Save();
    }    
} 
