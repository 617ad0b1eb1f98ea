/*
 * Defines a log entry store with an observable entry list, clearing and appending.
 */
using System.Collections.ObjectModel;
using GatewayUI.Log.Models;

namespace GatewayUI.Log.DataStore;

public interface ILogDataStore
{
    ObservableCollection<LogModel> Entries { get; }

    void Clear();

    void AddEntry(LogModel logModel);
}
