/*
 * Lists the Aoi system file offsets, 0 to 12 with no gaps. FileUpload at 6 and FsUpload at 8 are
 * distinct offsets, as are the other Fs members from 8 to 11, so neither stands in for the other.
 */
using Google.Protobuf.Reflection;
namespace Protos.AoiOffset
{
    public enum SystemFileOffset
    {
        [OriginalName("SystemFileUnknown")] SystemFileUnknown = 0,
        [OriginalName("SystemLogs")] SystemLogs = 1,
        [OriginalName("SystemFileTransfer")] SystemFileTransfer = 2,
        [OriginalName("SystemFileList")] SystemFileList = 3,
        [OriginalName("RetransmissionSystemFile")] RetransmissionSystemFile = 4,
        [OriginalName("SystemFilePagiationList")] SystemFilePagiationList = 5,
        [OriginalName("FileUpload")] FileUpload = 6,
        [OriginalName("FileOp")] FileOp = 7,
        [OriginalName("FsUpload")] FsUpload = 8,
        /// <summary>
        /// FsUploadStatus at 9 is an offset of its own, separate from UpdateFileUploadChunkStatus
        /// at 12.
        /// </summary>
        [OriginalName("FsUploadStatus")] FsUploadStatus = 9,
        [OriginalName("FsDownload")] FsDownload = 10,
        [OriginalName("FsExtractDown")] FsExtractDown = 11,
        /// <summary>
        /// Pushed by the agent for each chunk an FsUpload, code 8, receives: an FsUploadStatusRsp.
        /// </summary>
        [OriginalName("UpdateFileUploadChunkStatus")] UpdateFileUploadChunkStatus = 12,
    }
}
