/*
 * Lists service states; NotInstalled is zero, so it is the default value.
 */
namespace GatewayUI.Services;

public enum ServiceStatus
{
    NotInstalled = 0,
    Stopped = 1,
    StartPending = 2,
    StopPending = 3,
    Running = 4,
    ContinuePending = 5,
    PausePending = 6,
    Paused = 7
}
