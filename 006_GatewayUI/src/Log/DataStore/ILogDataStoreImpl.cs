/*
 * Lets a type expose the log data store it holds.
 */
namespace GatewayUI.Log.DataStore;

public interface ILogDataStoreImpl
{
    ILogDataStore DataStore { get; }
}
