/*
 * Reads virtual machine information as one VirtMachineInfo model.
 */
using Hypervisor.Core.Models;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IVirtMachineService
    {
        Task<VirtMachineInfo> GetVirtMachineInfo();
    }
}
