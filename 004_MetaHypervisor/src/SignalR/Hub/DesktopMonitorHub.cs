/*
 * Ties desktop-monitor SignalR clients to the system-operate desktop-status-change message. Each
 * connect records the connection id in the shared pool under the hub's class name. It also
 * registers hubContextProvider.DesktopHandler with the remote call provider keyed "AOI". Each
 * disconnect removes the id from the pool only. The handler registration is left in place.
 */
using Hypervisor.Infrastructure.RemoteServiceCall;
using Hypervisor.SignalR.Hubs;
using MetaHypervisor.SignalR.Interface;
using MetaHypervisor.Services;
using Microsoft.AspNetCore.SignalR;
using Protos;

namespace MetaHypervisor.SignalR.Hub
{
    public class DesktopMonitorHub(SignalRConnectionPool signalRConnectionPool, HubContextProvider hubContextProvider, IServiceProvider provider) : Microsoft.AspNetCore.SignalR.Hub<IDesktopMonitorClient>
    {
        private readonly HubContextProvider hubContextProvider = hubContextProvider;
        /// <summary>
        /// The provider is resolved from the keyed service "AOI" each time the container builds
        /// this hub.
        /// </summary>
        private readonly IRemoteCallProvider callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");

        private readonly SignalRConnectionPool signalRConnectionPool = signalRConnectionPool;


        public override Task OnConnectedAsync()
        {
            // 维护SignalR连接池
            signalRConnectionPool.AddConnection(nameof(DesktopMonitorHub), Context.ConnectionId);
            // This runs on every connect, not only the first, so each new client triggers another
            // AddMessageHandler call for the same group, offset and handler.
            callProvider.AddMessageHandler(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemDesktopStatusChange, hubContextProvider.DesktopHandler);
            return base.OnConnectedAsync();
        }
        public override Task OnDisconnectedAsync(Exception exception)
        {
            // The pool is keyed by nameof(DesktopMonitorHub), so this name must match the one used
            // in OnConnectedAsync.
            signalRConnectionPool.RemoveConnection(nameof(DesktopMonitorHub), Context.ConnectionId);
            return base.OnDisconnectedAsync(exception);
        }

    }

}
