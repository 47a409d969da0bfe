/*
 * Registers the Hypervisor infrastructure services so that each one serves as the implementation
 * of one core interface, and callers depend only on the interfaces. CpuService, DiskService and
 * DesktopService look up a keyed IRemoteCallProvider in their constructors. The "ADI" and "AOI"
 * keys must therefore be in the same container before any of them is resolved, though they need
 * not be added before this call.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Core.SerialPort;
using Hypervisor.Infrastructure.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Hypervisor.Infrastructure
{
    /// <summary>
    /// Infrastructure的依赖注入入口
    /// </summary>
    public static class InfrastructureDependencyInjection
    {
        /// <summary>
        /// 添加Infrastructure的服务（需先注册键为"ADI"与"AOI"的IRemoteCallProvider）
        /// </summary>
        public static IServiceCollection AddInfrastructure(this IServiceCollection services)
        {
            // Every registration is transient, so each resolution builds a new instance. This is
            // cheap because the services shown keep only a reference to the shared provider.
            services.AddTransient<INetworkService, NetworkService>();
            services.AddTransient<IIOService, IOService>();
            services.AddTransient<IPcieDeviceService, PcieDeviceService>();
            services.AddTransient<ISerialPortService, SerialPortService>();
            services.AddTransient<IFsService, FsService>();
            services.AddTransient<IBatteryService, BatteryService>();
            services.AddTransient<ICpuService, CpuService>();
            services.AddTransient<IDiskService, DiskService>();
            services.AddTransient<IMemoryService, MemoryService>();
            services.AddTransient<IMesWarningService, MesWarningService>();
            services.AddTransient<IVirtMachineService, VirtMachineService>();
            services.AddTransient<ISystemInfoService, SystemInfoService>();
            services.AddTransient<ISystemOperateService, SystemOperateService>();
            services.AddTransient<ISystemService, SystemSerivce>();
            services.AddTransient<IDesktopService, DesktopService>();
            return services;
        }
    }
}
