using Hypervisor.Core.Enums;
using Hypervisor.Core.Fs.Services;
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IFsService
    {
        /// <summary>
        /// Reads log entries for one log type, as listed by GetLogsTypes.
        /// </summary>
        Task<List<LogEntry>> GetSystemLogs(string type);
        Task<List<string>> GetLogsTypes();
        Task<List<FileEntry>> GetSystemFiles(string path);
        /// <summary>
        /// Paged listing; the long is the total entry count, so callers can page without fetching
        /// every entry.
        /// </summary>
        Task<(long, List<FileEntry>, AoiErrorCode)> GetSystemFiles(string path, int pageNumber, int pageSize, FileOrderBy orderBy, FileOrderType orderType);
        Task<List<FileChunk>> DownLoadFile(string path);
        /// <summary>
        /// Fetches one chunk by id, matching the chunk list returned by the overload above.
        /// </summary>
        Task<FileChunk> DownLoadFile(string path, int chunkId);
        Task<(bool, string)> FileUploadAsync(string path, string fileName, byte[] datas, string md5check);
        Task<(FileProprty, AoiErrorCode)> Property(string path, FileType fileType, string userName);
        Task<(double, AoiErrorCode)> Calc(string path, string userName);
        Task<(bool, AoiErrorCode)> Operate(FileOperate opt);
        Task<(bool, AoiErrorCode)> FileChunkUpload(FsUploadReq req);
        /// <summary>
        /// Reports per-chunk state and errors together with the overall upload status.
        /// </summary>
        Task<(FsChunk[], AoiErrorCode[], FileUploadStatus)> FsSatatus(string path);
        Task<(string, bool)> FileContent(string path, int line, int num);
    }
}
