/*
 * Builds and starts the MetaHypervisor web host. It registers MVC controllers, SignalR, the SQLite
 * database, the two remote-call providers, the infrastructure services and the per-request
 * handlers. It then connects the providers, wires the middleware and hubs, and runs startup
 * initialization before serving requests. The providers are singletons shared by all transient
 * infrastructure services, while the handlers and the database context live per request scope.
 */
using Acp.Stubs.Agents;
using Hangfire;
using Hangfire.InMemory;
using Hypervisor.Core;
using Hypervisor.Core.Common.Options;
using Hypervisor.Infrastructure;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Hypervisor.Infrastructure.Services;
using Hypervisor.UserCases.Features.Cpu;
using Hypervisor.UserCases.Features.DualDomain;
using Hypervisor.UserCases.Features.Fs;
using Hypervisor.UserCases.Features.IO;
using Hypervisor.UserCases.Features.Machine;
using Hypervisor.UserCases.Features.Memory;
using Hypervisor.UserCases.Features.Mes;
using Hypervisor.UserCases.Features.Network;
using Hypervisor.UserCases.Features.OS;
using Hypervisor.UserCases.Features.PcieDevice;
using Hypervisor.UserCases.Features.SerialPort;
using Hypervisor.UserCases.Features.Time;
using Hypervisor.UserCases.Features.UWF;
using Hypervisor.UserCases.Features.User;
using Hypervisor.UserCases.Hypervisor;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.ObjectMapping;
using MetaHypervisor.Core;
using MetaHypervisor.Extensions;
using MetaHypervisor.Infrastructure;
using MetaHypervisor.Services;
using MetaHypervisor.SignalR.Hub;
using Microsoft.EntityFrameworkCore;
using Web.Infrastructure;

var builder = WebApplication.CreateBuilder(args);
var configuration = builder.Configuration;
var services = builder.Services;

// 设备代理（进程内的替身）接受的登录用户
StandInAgents.Users = configuration.GetSection("StandIn:Users").Get<Dictionary<string, string>>() ?? [];

// 元组（如GetSystemInfo的功能列表）以字段写入JSON
services.AddControllers().AddJsonOptions(o => o.JsonSerializerOptions.IncludeFields = true);
// Requests that name no API version are treated as version 1.0.
services.AddApiVersioning(o =>
{
    o.DefaultApiVersion = new Asp.Versioning.ApiVersion(1, 0);
    o.AssumeDefaultVersionWhenUnspecified = true;
}).AddMvc();
services.AddSignalR();
services.AddLocalization();
services.AddExceptionHandler<CustomExceptionHandler>();
// UseExceptionHandler below is called without a path or handler, and that form requires the
// problem-details service registered here.
services.AddProblemDetails();
services.AddAutoMapper(cfg => { }, typeof(HypervisorProfile));

services.AddDbContext<HypervisorDbContext>(o => o.UseSqlite(configuration.GetConnectionString("Hypervisor")));
// Resolves the interface to the same scoped HypervisorDbContext, so both names share one context
// and one change tracker within a request.
services.AddScoped<IHypervisorDbContext>(s => s.GetRequiredService<HypervisorDbContext>());

services.AddSingleton<AcpOptions>();
// There is one provider per key for the whole app, and every service that resolves "ADI" or "AOI"
// shares it.
services.AddKeyedSingleton<IRemoteCallProvider, ADIAcpRemoteCallProvider>("ADI");
services.AddKeyedSingleton<IRemoteCallProvider, AOIAcpRemoteCallProvider>("AOI");
services.AddInfrastructure();
services.AddHypervisorCore();

services.Configure<JwtOptions>(configuration.GetSection("JwtOptions"));
services.Configure<List<FunctionOptions>>(configuration.GetSection("FunctionOptions"));
services.AddScoped<IHypervisorApplication, HypervisorApplication>();
services.AddScoped<ICpuHandler, CpuHandler>();
services.AddScoped<IDualDomainHandler, DualDomainHandler>();
services.AddScoped<IFsHandler, FsHandler>();
services.AddScoped<IIOHandler, IOHandler>();
services.AddScoped<IMachineHandler, MachineHandler>();
services.AddScoped<IMemoryHandler, MemoryHandler>();
services.AddScoped<IMesHandler, MesHandler>();
services.AddScoped<INetworkHandler, NetworkHandler>();
services.AddScoped<ISystemHandler, SystemHandler>();
services.AddScoped<IPciDeviceHandler, PciDeviceHandler>();
services.AddScoped<ISerialPortHandler, SerialPortHandler>();
services.AddScoped<ITimeHandle, TimeHandle>();
services.AddScoped<IUFWHandler, UFWHandler>();
services.AddScoped<IUserHandler, UserHandler>();

services.AddSingleton<SignalRConnectionPool>();
services.AddSingleton<HubContextProvider>();
// In-memory storage keeps Hangfire jobs only for the life of the process.
services.AddHangfire(c => c.UseInMemoryStorage());
services.AddHangfireServer();

var app = builder.Build();

// 连接ADI与AOI设备代理：两个Provider在创建时连接，订阅成功即为已连接
IHypervisorApplication.IsHasADIAcpConnection = app.Services.GetKeyedService<IRemoteCallProvider>("ADI") is AcpRemoteCallProvider { IsConnected: true };
// Both flags are read once here. A missing registration or a provider of another type makes the
// pattern false instead of throwing.
IHypervisorApplication.IsHasAOIAcpConnection = app.Services.GetKeyedService<IRemoteCallProvider>("AOI") is AcpRemoteCallProvider { IsConnected: true };
// ADI的告警推送存为Mes消息（在任何其他回调之前注册：同一键只保留第一个回调）
app.Services.GetRequiredKeyedService<IRemoteCallProvider>("ADI").AddMessageHandler(Protos.AdiIdGroups.FunctionCollention.Diagnosis,
    Protos.AdiOffset.DiagnosisOffset.AlarmInfoReported, new WarningMesHandler(app.Services.GetRequiredService<IServiceScopeFactory>()));

app.UseNotFoundMiddleware();
app.UseExceptionHandler();
app.UseStaticFiles();
// Setting Authorization replaces Hangfire's default local-requests-only check with
// CustomAuthorizeFilter.
app.UseHangfireDashboard("/hangfire", new DashboardOptions { Authorization = [new CustomAuthorizeFilter()] });
app.MapControllers();
app.MapHub<NetworkMonitorHub>("/hubs/networkMonitor");
app.MapHub<DesktopMonitorHub>("/hubs/desktopMonitor");
app.MapHub<FileChunkStatusHub>("/hubs/fileChunkStatus");
// Awaited before app.Run, so the server starts listening only after initialization completes;
// WoFoCiBei.Run is likewise called first.
await app.UseSystemInitialize();
WoFoCiBei.Run();

app.Run();

/// <summary>
/// 程序入口（测试通过WebApplicationFactory使用）
/// </summary>
public partial class Program
{
}
