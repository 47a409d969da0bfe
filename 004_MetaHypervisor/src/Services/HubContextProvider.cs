/*
 * Forwards messages pushed by the device agents to SignalR clients. Each property pairs one
 * protobuf message type with a hub context taken from the primary constructor. Its callback
 * broadcasts to every client connected to that hub. The handlers are built once per provider
 * instance and capture those contexts.
 */
using Hypervisor.Infrastructure.RemoteServiceCall;
using MetaHypervisor.Models.SignalR;
using MetaHypervisor.SignalR.Hub;
using MetaHypervisor.SignalR.Interface;
using Microsoft.AspNetCore.SignalR;
using Protos.Devices.NetworkCard;
using Protos.OS.Desktop;
using Protos.OS.FileTransfer;

namespace MetaHypervisor.Services
{
    /// <summary>
    /// 设备代理推送消息的回调：把收到的消息转发给对应Hub的客户端
    /// </summary>
    public class HubContextProvider(
        IHubContext<NetworkMonitorHub, INetworkMonitorClient> networkHub,
        IHubContext<DesktopMonitorHub, IDesktopMonitorClient> desktopHub,
        IHubContext<FileChunkStatusHub, IFileChunkStatusClient> fileChunkStatusHub)
    {
        /// <summary>
        /// Only ChangeState is copied into the NetworkInfo sent to clients.
        /// </summary>
        public IMessageHandler NetWorkHandler { get; } = new MessageHandler<NetworkMonitorOutput>(s =>
            networkHub.Clients.All.NetworkCardStateChanged(new NetworkInfo { ChangeState = s.ChangeState }));

        public IMessageHandler DesktopHandler { get; } = new MessageHandler<DesktopStatusChangedPublish>(s =>
            desktopHub.Clients.All.DesktopStatusChanged(s));

        /// <summary>
        /// Only the first chunk's file name is reported, and null is passed as FilePath when the
        /// response carries no chunks.
        /// </summary>
        public IMessageHandler FileChunkUploadStatusHandler { get; } = new MessageHandler<FsUploadStatusRsp>(s =>
            fileChunkStatusHub.Clients.All.FileChunkUploadStatusChanged(new FileUpdateStatus { FilePath = s.FsChunk.FirstOrDefault()?.Filename }));
    }
}
