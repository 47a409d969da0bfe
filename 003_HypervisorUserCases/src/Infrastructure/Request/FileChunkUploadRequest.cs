using Hypervisor.Core.Models;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    /// <summary>
    /// Request body for one uploaded chunk; it is handed to the file service as it is.
    /// </summary>
    public class FileChunkUploadRequest : FsUploadReq
    {
    }
}
