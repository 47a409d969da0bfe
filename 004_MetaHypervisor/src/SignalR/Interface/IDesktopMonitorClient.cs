/*
 * Typed client call through which desktop hub clients receive each desktop status push.
 */
using Protos.OS.Desktop;

namespace MetaHypervisor.SignalR.Interface
{
    /// <summary>
    /// 桌面状态推送的客户端方法
    /// </summary>
    public interface IDesktopMonitorClient
    {
        Task DesktopStatusChanged(DesktopStatusChangedPublish status);
    }
}
