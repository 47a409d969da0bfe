/*
 * Sets the system desktop from an input model and reads its status.
 */
using Hypervisor.Core.Models;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IDesktopService
    {
        Task<DesktopOutput> SetSystemDesktop(DesktopInput input);
        Task<DesktopStatus> GetSystemDesktopStatus();
    }
}
