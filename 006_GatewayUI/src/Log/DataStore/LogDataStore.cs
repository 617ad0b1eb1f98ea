/*
 * Holds log entries in an observable list for binding, and guards each add or clear with a
 * one-slot semaphore.
 */
using System.Collections.ObjectModel;
using GatewayUI.Log.Models;

namespace GatewayUI.Log.DataStore;

// Required for data binding and therefore thread safe
public class LogDataStore : ILogDataStore
{
    /// <summary>
    /// Being static, this semaphore is shared by every LogDataStore instance; LogFileWatcher uses
    /// its own, separate one.
    /// </summary>
    private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

    public ObservableCollection<LogModel> Entries { get; } = [];

    public virtual void Clear()
    {
        _semaphore.Wait();
        Entries.Clear();
        _semaphore.Release();
    }

    public virtual void AddEntry(LogModel logModel)
    {
        _semaphore.Wait();
        Entries.Add(logModel);
        _semaphore.Release();
    }
}
