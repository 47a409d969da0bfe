using Microsoft.AspNetCore.SignalR;

namespace Hypervisor.SignalR.Hubs
{
    /// <summary>
    /// CPU负载监控的Hub；DesktopMonitorHub以它的名字登记连接
    /// </summary>
    public class CpuLoadMonitorHub : Hub
    {
    }
}
