/*
 * Typed client call telling network hub clients that a card's state changed.
 */
using MetaHypervisor.Models.SignalR;

namespace MetaHypervisor.SignalR.Interface
{
    /// <summary>
    /// 网卡状态推送的客户端方法
    /// </summary>
    public interface INetworkMonitorClient
    {
        Task NetworkCardStateChanged(NetworkInfo info);
    }
}
