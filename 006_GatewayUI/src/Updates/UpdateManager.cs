/*
 * Asks the controller service whether an update exists for the running version and keeps the
 * latest answer. Current is a single shared instance.
 */
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayUI.Updates;

public class UpdateManager
{
    public static readonly UpdateManager Current = new UpdateManager();

    private UpdateInfo _updateInfo = new UpdateInfo();
    private bool _refreshing;

    public UpdateInfo UpdateInfo => _updateInfo;
    public Exception? LastRefreshException { get; private set; }
    public bool IsRefreshing => _refreshing;
    
    public async Task<bool> RefreshUpdateInfo(string controllerUrl)
    {
        // A call made while another refresh is still awaiting returns false at once and leaves all
        // state unchanged.
        if (_refreshing)
        {
            return false;
        }
        
        try
        {
            _refreshing = true;
            var client = ControllerServiceClient.Create(controllerUrl, timeout: TimeSpan.FromSeconds(10));
            
            var currentVersion = Helpers.AppVersion.GetVersion();
            
            // On success, the answer replaces the stored info and clears any earlier error.
            _updateInfo = await client.CheckForUpdateAsync(2, currentVersion);
            LastRefreshException = null;
            _refreshing = false;
            
            return true;
        }
        catch (Exception exception)
        {
            // On failure, the previous UpdateInfo is kept and the exception is exposed for
            // display.
            LastRefreshException = exception;
            _refreshing = false;

            return false;
        }
    }
}
