/*
 * Holds three status flags (configuration, connection, Traefik), each paired with its last error;
 * it is shared as a singleton between the background services. Setting a flag to true clears its
 * error. Setting it false, or recording an error, leaves the other value as it was, so an error
 * can sit beside a true flag.
 */
namespace GatewayService.Application;

public class ApplicationState
{
    private bool _hasConfiguration;
    private bool _isConnected;
    private bool _isTraefikRunning;
    
    public bool HasConfiguration
    {
        get => _hasConfiguration;
        set
        {
            _hasConfiguration = value;
            if (_hasConfiguration)
                LastConfigurationError = null;
        }
    }

    public bool IsConnected
    {
        get => _isConnected;
        set
        {
            _isConnected = value;
            if (_isConnected)
                LastConnectionError = null;
        }
    }

    public bool IsTraefikRunning
    {
        get =>  _isTraefikRunning;
        set
        {
            _isTraefikRunning = value;
            if(_isTraefikRunning)
                LastTraefikError = null;
        }
    }
    
    public ApplicationError? LastConfigurationError { get; private set; }

    public ApplicationError? LastConnectionError { get; private set; }
    
    public ApplicationError? LastTraefikError { get; private set; }

    public void SetConfigurationError(string message)
    {
        LastConfigurationError = ApplicationError.Create(message);
    }

    public void SetConnectionError(string message)
    {
        LastConnectionError = ApplicationError.Create(message);
    }

    public void SetTraefikError(string message)
    {
        LastTraefikError = ApplicationError.Create(message);
    }
}

public class ApplicationError
{
    public required DateTimeOffset Timestamp { get; init; }
    
    public required string Message { get; init; }

    /// <summary>
    /// The timestamp is DateTimeOffset.Now, the local time with its offset.
    /// </summary>
    public static ApplicationError Create(string message)
    {
        return new ApplicationError
        {
            Timestamp = DateTimeOffset.Now,
            Message = message
        };
    }
}
