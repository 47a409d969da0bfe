/*
 * Reads and replaces the list of WarningConfig entries; Set reports success as a boolean.
 */
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IMesWarningService
    {
        Task<List<WarningConfig>> Get();
        Task<bool> Set(List<WarningConfig> configs);
    }
}
