using Hypervisor.Core.Models;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IIOService
    {
        /// <summary>
        /// Returns the mode together with its index.
        /// </summary>
        Task<(int index, IOMode mode)> GetModeAsync();
        Task<int> SetModeAsync(IOMode mode);
    }
}
