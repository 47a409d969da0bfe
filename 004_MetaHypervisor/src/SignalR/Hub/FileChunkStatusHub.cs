/*
 * Ties file-chunk-status SignalR clients to the system-file upload-chunk-status message. A connect
 * adds the connection id to the shared pool under this hub's class name. It then registers
 * hubContextProvider.FileChunkUploadStatusHandler with the "AOI" remote call provider. A
 * disconnect only removes the id from the pool.
 */
using Hypervisor.Infrastructure.RemoteServiceCall;
using Hypervisor.SignalR.Hubs;
using MetaHypervisor.SignalR.Interface;
using MetaHypervisor.Services;
using Microsoft.AspNetCore.SignalR;
using Protos;

namespace MetaHypervisor.SignalR.Hub
{
    /// <summary>
    /// Pushes file-upload chunk status to clients; this hub and DesktopMonitorHub use the "AOI"
    /// keyed provider, while NetworkMonitorHub uses "ADI".
    /// </summary>
    public class FileChunkStatusHub(SignalRConnectionPool signalRConnectionPool, HubContextProvider hubContextProvider, IServiceProvider provider) : Microsoft.AspNetCore.SignalR.Hub<IFileChunkStatusClient>
    {
        private readonly HubContextProvider hubContextProvider = hubContextProvider;
        private readonly IRemoteCallProvider callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>( "AOI");

        private readonly SignalRConnectionPool signalRConnectionPool = signalRConnectionPool;

        public override Task OnConnectedAsync()
        {

            // 维护SignalR连接池
            signalRConnectionPool.AddConnection(nameof(FileChunkStatusHub), Context.ConnectionId);

            // The handler is registered again on every client connect, and nothing in this hub
            // removes it when clients leave.
            callProvider.AddMessageHandler(AoiIdGroups.FunctionCollention.SystemFile, AoiOffset.SystemFileOffset.UpdateFileUploadChunkStatus, hubContextProvider.FileChunkUploadStatusHandler);
            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // Uses the same nameof key as OnConnectedAsync, so the pool count for this hub falls
            // back as clients drop.
            signalRConnectionPool.RemoveConnection(nameof(FileChunkStatusHub),Context.ConnectionId);
            return base.OnDisconnectedAsync(exception);
        }

    }

}
