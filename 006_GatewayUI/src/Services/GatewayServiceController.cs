using System.ServiceProcess;

namespace GatewayUI.Services;

class GatewayServiceController
{
    const string ServiceName = "SOLTERIX SimplexGate Gateway";

    private readonly ServiceController _serviceController;

    /// <summary>
    /// ServiceController caches status, so call Refresh to get a current value.
    /// </summary>
    public ServiceStatus Status => GetServiceStatus();

    public GatewayServiceController()
    {
        _serviceController = new ServiceController(ServiceName);
    }

    private ServiceStatus GetServiceStatus()
    {
        try
        {
            // Attempting to access the Status property will throw an exception if
            // the service is not installed
            _ = _serviceController.Status;
            var status = _serviceController.Status;
            return Enum.Parse<ServiceStatus>(status.ToString());
        }
        catch (Exception)
        {
            // Any failure, not only a missing service, reports NotInstalled.
            return ServiceStatus.NotInstalled;
        }
    }

    // Call this to refresh the state of the service controller
    public void Refresh()
    {
        _serviceController.Refresh();
    }

    public void Start()
    {
        _serviceController.Start();
        // Blocks for up to 60 seconds. A timeout throws System.ServiceProcess.TimeoutException.
        _serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
    }

    public void Restart()
    {
        // If Stop throws or times out, Start is not attempted.
        Stop();
        Start();
    }

    public void Stop()
    {
        _serviceController.Stop();
        _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
    }
}
