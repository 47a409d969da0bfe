/*
 * Reads memory and domain memory values, sets the real domain memory size and initializes the
 * memory configuration; the tuples expose minimums and current values.
 */
using Hypervisor.Core.Models;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IMemoryService
    {
        Task<MemoryDevice> GetInfoAsync();
        Task<bool> SetRealDomainMemoryAsync(int size);
        Task<(int min, int max, int value)> GetDomainMemoryDefaultValueAsync();
        Task<(int realMemory, int notRealMemory, int realMemoryMin, int notRealMemoryMin, bool initMemory)> GetDomainMemoryAsync();
        Task<bool> InitMemoryConfig();
    }
}
