/// <summary>
/// Sets the WinForms process defaults (visual styles, GDI text rendering, system-aware DPI
/// scaling); Program calls it before creating the first form.
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.SystemAware);
    }   
}
