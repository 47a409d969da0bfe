/*
 * Registers the core managers with the dependency-injection container so consumers can have them
 * injected. Each is transient, so every resolution builds a new instance. Resolving any of them
 * fails unless the services their constructors take, such as the database context or the CPU
 * service, are also registered.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Hypervisor.Core
{
    /// <summary>
    /// HypervisorCore的依赖注入入口
    /// </summary>
    public static class HypervisorCoreDependencyInjection
    {
        /// <summary>
        /// 添加HypervisorCore
        /// </summary>
        /// <param name="services"></param>
        /// <returns></returns>
        public static IServiceCollection AddHypervisorCore(this IServiceCollection services)
        {
            services.AddTransient<Managers.CpuManager>();
            services.AddTransient<Managers.UserManager>();
            services.AddTransient<SerialPort.SerialPortManager>();
            services.AddTransient<Managers.PcieDeviceServiceManager>();
            services.AddTransient<Managers.NetworkServiceManager>();
            services.AddTransient<Managers.CpuServiceManager>();
            // Returns the same collection so registration calls can be chained.
            return services;
        }
    }
}
