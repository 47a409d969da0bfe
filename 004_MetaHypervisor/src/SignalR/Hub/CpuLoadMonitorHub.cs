using Microsoft.AspNetCore.SignalR;

namespace Hypervisor.SignalR.Hubs
{
    /// <summary>
    /// CPU负载监控的Hub
    /// </summary>
    public class CpuLoadMonitorHub : Hub
    {
    }
}
