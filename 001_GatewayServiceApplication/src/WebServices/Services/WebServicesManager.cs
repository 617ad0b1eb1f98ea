/*
 * Mirrors the controller's list of web services into Traefik files. Each service's YAML is kept in
 * an in-memory dictionary keyed by name and written to "<name>.yaml" in the Traefik config
 * directory. Synchronize fetches the list, compares names with the dictionary, then adds new
 * services, rewrites existing ones and deletes the ones no longer listed. The dictionary starts
 * empty and existing files are not read back, so after a restart the first sync treats every
 * fetched service as new.
 */
using System.Collections.Concurrent;
using GatewayService.Domain.WebServices;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solterix.SimplexGate.Clients.ControllerService;
using Solterix.SimplexGate.Traefik;

namespace GatewayService.Application.WebServices.Services;

internal class WebServicesManager : IWebServicesManager
{
    private readonly TraefikOptions _traefikOptions;
    private readonly ILogger<WebServicesManager> _logger;
    private readonly IControllerServiceClient _client;

    /// <summary>
    /// Uses the default ordinal, case-sensitive string comparer, so names that differ only in case
    /// are separate entries.
    /// </summary>
    private readonly Dictionary<string, WebService> _webServices = new();
    
    public WebServicesManager(
        IOptions<TraefikOptions> traefikOptions,
        IControllerClientFactory controllerClientFactory,
        ILogger<WebServicesManager> logger)
    {
        _traefikOptions = traefikOptions.Value;
        _logger = logger;
        _client = controllerClientFactory.CreateClient();
    }
    

    /// <summary>
    /// Synchronize this fetured bay service with the controller and add's and remove's web services.
    /// </summary>
    public async Task Synchronize(CancellationToken cancellationToken = default)
    {
        try
        {
            _logger.LogDebug("Synchronize web services ...");

            // The query is lazy: each enumeration of fetchedWebServices reruns the Select on the
            // fetched list and builds fresh WebService objects.
            var fetchedWebServices = (await _client.GetWebServicesForGatewayAsync())
                .ToList()
                .Select(ws => new WebService { Name = ws.WebServiceName, Config = ws.TraefikYaml });

            // GetWebServices returns a copy. The add and remove loops below can therefore change
            // the dictionary while these lazy set queries still read this snapshot.
            var current = GetWebServices();
            
            // Example: with current {a, b} and fetched {b, c}, c is added, b is rewritten with the
            // controller's YAML, and a is removed. These are set operations, so a name sent twice
            // is used once, with its first entry.
            var existingWebServices = fetchedWebServices.IntersectBy(current.Select(x => x.Name), ws => ws.Name);
            var orphandWebServices = current.ExceptBy(fetchedWebServices.Select(x => x.Name), ws => ws.Name);
            var missingWebServices = fetchedWebServices.ExceptBy(current.Select(x => x.Name), ws => ws.Name);
            
            foreach (var ws in missingWebServices) 
                await AddWebService(ws);

            foreach (var ws in existingWebServices)
                await UpdateWebService(ws);

            foreach (var ws in orphandWebServices)
                await RemoveWebService(ws);

            _logger.LogInformation("Synchronize web services finished");
        }
        catch (Exception e)
        {
            // Any failure, including a name rejected by GetFileName, ends the sync at that point
            // and is only logged. Services handled before the failure keep their new state.
            _logger.LogError("Error while synchronize web services. {Message}", e.Message);
        }
    }
    

    public List<WebService> GetWebServices()
    {
        return _webServices.Values.ToList();
    }

    public WebService? GetWebService(string name)
    {
        if (_webServices.TryGetValue(name, out var ws))
            return ws;

        return null;
    }

    /// <summary>
    /// The file is written only when the name was not yet in the dictionary; a duplicate leaves the
    /// dictionary and the file as they were.
    /// </summary>
    public async Task AddWebService(WebService webService)
    {
        if (_webServices.TryAdd(webService.Name, webService))
        {
            await File.WriteAllTextAsync(GetFileName(webService), webService.Config);
            _logger.LogDebug("Web service '{Name}' added", webService.Name);
        }
        else
        {
            _logger.LogWarning("Web service '{Name}' cannot be added, because already exists!", webService.Name);
        }
    }

    /// <summary>
    /// Replaces the stored entry and rewrites the whole file. A name not yet known is only logged,
    /// never created.
    /// </summary>
    public async Task UpdateWebService(WebService webService)
    {
        if (_webServices.ContainsKey(webService.Name))
        {
            _webServices[webService.Name] = webService;
            await File.WriteAllTextAsync(GetFileName(webService), webService.Config);
            _logger.LogDebug("Web service '{Name}' updated", webService.Name);
        }
        else
        {
            _logger.LogWarning("Web service '{Name}' cannot be updated, because not exists!", webService.Name);
        }
    }

    public Task RemoveWebService(WebService webService)
    {
        // The file is deleted before the dictionary is checked, so it is removed even for an
        // unknown name. File.Delete does not fail when the file itself is absent.
        File.Delete(GetFileName(webService));
        
        if (_webServices.Remove(webService.Name))
        {
            _logger.LogDebug("Web service '{Name}' removed", webService.Name);
        }
        else
        {
            _logger.LogWarning("Web service '{Name}' cannot be removed, because not exists!", webService.Name);
        }

        return Task.CompletedTask;
    }


    /// <summary>
    /// Builds "&lt;ConfigPath&gt;/&lt;name&gt;.yaml" and rejects any name whose full path falls
    /// outside the config directory. Example: with ConfigPath "/etc/traefik", "api" gives relative
    /// path "api.yaml" and passes. "../x" resolves to "/etc/x.yaml", whose relative path
    /// "../x.yaml" starts with ".." and throws. An empty ConfigPath is checked against the current
    /// directory.
    /// </summary>
    private string GetFileName(WebService webService)
    {
        var fileName = Path.Combine(_traefikOptions.ConfigPath, $"{webService.Name}.yaml");

        var basePath = Path.GetFullPath(string.IsNullOrEmpty(_traefikOptions.ConfigPath) ? "." : _traefikOptions.ConfigPath);
        var relativePath = Path.GetRelativePath(basePath, Path.GetFullPath(fileName));
        // GetRelativePath returns a rooted path when the two paths share no root, for example on
        // different drives, so that case is rejected as well.
        if (Path.IsPathRooted(relativePath)
            || relativePath == ".."
            || relativePath.StartsWith(".." + Path.DirectorySeparatorChar, StringComparison.Ordinal)
            || relativePath.StartsWith(".." + Path.AltDirectorySeparatorChar, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"Invalid web service name '{webService.Name}'");
        }

        return fileName;
    }
}
