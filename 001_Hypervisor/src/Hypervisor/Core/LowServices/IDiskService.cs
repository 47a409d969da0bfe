/*
 * Reads disk information asynchronously as a single DiskDevice model.
 */
using Hypervisor.Core.Models;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IDiskService
    {
        Task<DiskDevice> GetDiskInfoAsync();
    }
}
