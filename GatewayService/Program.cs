using GatewayService.Application;
using GatewayService.Infrastructure;
using Serilog;

// The service control manager starts a service in the system folder; the relative paths of the
// settings (Traefik, WireGuard) resolve against the install folder, as the content root does.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);

var builder = WebApplication.CreateBuilder(args);

// The UI keeps the gateway's settings in cfg/settings.json of the same install folder.
builder.Configuration.AddJsonFile(Path.Combine("cfg", "settings.json"), optional: true);

// The name under which the UI's GatewayServiceController finds the service.
builder.Host.UseWindowsService(options => options.ServiceName = "SOLTERIX SimplexGate Gateway");

// Serilog's default file template is the line shape that the UI's LogFileWatcher reads.
builder.Host.UseSerilog((context, logger) => logger
    .ReadFrom.Configuration(context.Configuration)
    .WriteTo.Console()
    .WriteTo.File(Path.Combine(context.HostingEnvironment.ContentRootPath, "log", "gateway.log")));

builder.Services
    .AddApplication(builder.Configuration)
    .AddInfrastructure(builder.Configuration);

builder.Build().Run();
