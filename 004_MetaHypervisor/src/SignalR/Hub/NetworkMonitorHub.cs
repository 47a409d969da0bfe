/*
 * Ties network-monitor SignalR clients to the network-card monitor message of the remote call
 * provider keyed "ADI". Connects and disconnects keep the shared connection pool current under
 * this hub's class name. Each connect also writes a debug log and registers
 * hubContextProvider.NetWorkHandler. On disconnect, the pool count is read after removal. A zero
 * count leads only to a debug log, and the handler stays registered.
 */
using Hypervisor.Core.Common.Extensions;
using Hypervisor.Infrastructure.RemoteServiceCall;
using MetaHypervisor.SignalR.Interface;
using MetaHypervisor.Services;
using Microsoft.AspNetCore.SignalR;
using Protos;

namespace MetaHypervisor.SignalR.Hub
{

    public class NetworkMonitorHub : Microsoft.AspNetCore.SignalR.Hub<INetworkMonitorClient>
    {
        private readonly IRemoteCallProvider callProvider;
        private readonly SignalRConnectionPool signalRConnectionPool;
        private readonly HubContextProvider hubContextProvider;
        private readonly ILogger<NetworkMonitorHub> logger;

        public NetworkMonitorHub(IServiceProvider provider,
            SignalRConnectionPool signalRConnectionPool,
            HubContextProvider hubContextProvider,
            ILogger<NetworkMonitorHub> logger)
        {
            this.signalRConnectionPool = signalRConnectionPool;
            this.hubContextProvider = hubContextProvider;
            this.logger = logger;
            // Unlike the desktop and file-chunk hubs, this hub resolves the "ADI" keyed provider.
            callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
        }

        public override Task OnConnectedAsync()
        {
            // 维护SignalR连接池
            signalRConnectionPool.AddConnection(nameof(NetworkMonitorHub), Context.ConnectionId);
            // The message is passed as a lambda, so the string is only built if debug logging asks
            // for it.
            logger.LazyLoggerDebug("NetworkMonitorHub", () => "有客户端链接，添加网卡状态改变订阅消息");
            // This runs for every connecting client, so AddMessageHandler is called once per
            // connection, not once per first subscriber.
            callProvider.AddMessageHandler(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.NetworkMonitor, hubContextProvider.NetWorkHandler);

            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // 维护SignalR连接池
            signalRConnectionPool.RemoveConnection(nameof(NetworkMonitorHub), Context.ConnectionId);
            // The count is read after RemoveConnection. With one client connected, the count goes
            // from 1 to 0 and the log below is written.
            if (signalRConnectionPool.GetHubConnectionCount(nameof(NetworkMonitorHub)) == 0)
            {
                logger.LazyLoggerDebug("NetworkMonitorHub", () => "没有客户端链接，取消网卡状态改变订阅消息");
            }
            return base.OnDisconnectedAsync(exception);
        }

    }
}
