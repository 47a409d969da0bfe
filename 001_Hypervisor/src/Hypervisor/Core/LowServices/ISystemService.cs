/*
 * Manages a named service through a ServiceManagerType action and starts system services.
 */
using Hypervisor.Core.Enums;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface ISystemService
    {
        Task<(bool, string)> ServiceManager(string serviceName, ServiceManagerType type);
        Task<bool> SystemServiceStartAsync();
    }
}
