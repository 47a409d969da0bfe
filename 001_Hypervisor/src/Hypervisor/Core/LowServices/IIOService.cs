using Hypervisor.Core.Models;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IIOService
    {
        /// <summary>
        /// Returns the mode together with the agent's error code.
        /// </summary>
        Task<(int ErrorCode, IOMode mode)> GetModeAsync();
        Task<int> SetModeAsync(IOMode mode);
    }
}
