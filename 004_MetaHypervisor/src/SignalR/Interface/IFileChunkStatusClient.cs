/*
 * Typed client call through which hub clients learn the path of an uploaded file chunk.
 */
using MetaHypervisor.Models.SignalR;

namespace MetaHypervisor.SignalR.Interface
{
    /// <summary>
    /// 文件分片上传状态推送的客户端方法
    /// </summary>
    public interface IFileChunkStatusClient
    {
        Task FileChunkUploadStatusChanged(FileUpdateStatus status);
    }
}
