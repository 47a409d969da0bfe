/*
 * Declares asynchronous filesystem operations: logs by type, directory listings with or without
 * paging, chunked download, whole and chunked upload, property and size queries, file operations
 * and partial content reads. Several results pair their value with an AoiErrorCode.
 */
using Hypervisor.Core.Enums;
using Hypervisor.Core.Fs.Services;
using Hypervisor.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface IFsService
    {
        Task<List<LogEntry>> GetSystemLogs(string type);
        Task<List<string>> GetLogsTypes();
        Task<List<FileEntry>> GetSystemFiles(string path);
        /// <summary>
        /// The paged overload returns Total alongside the page's entries and an AoiErrorCode.
        /// </summary>
        Task<(long Total, List<FileEntry> Entries, AoiErrorCode Code)> GetSystemFiles(string path, int pageNumber, int pageSize, FileOrderBy orderBy, FileOrderType orderType);
        Task<List<FileChunk>> DownLoadFile(string path);
        Task<FileChunk> DownLoadFile(string path, int chunkId);
        /// <summary>
        /// Takes the whole byte array in one call with an md5check string, unlike FileChunkUpload,
        /// which takes an FsUploadReq.
        /// </summary>
        Task<(bool Result, string Message)> FileUploadAsync(string path, string fileName, byte[] datas, string md5check);
        Task<(FileProprty? Property, AoiErrorCode Code)> Property(string path, FileType fileType, string userName);
        Task<(double Size, AoiErrorCode Code)> Calc(string path, string userName);
        Task<(bool Result, AoiErrorCode Code)> Operate(FileOperate opt);
        Task<(bool Result, AoiErrorCode Code)> FileChunkUpload(FsUploadReq req);
        /// <summary>
        /// Returns per-chunk arrays of chunks and codes plus an overall FileUploadStatus for the
        /// path.
        /// </summary>
        Task<(FsChunk[] FsChunk, AoiErrorCode[] Code, FileUploadStatus uploadStatus)> FsStatus(string path);
        Task<(string, bool)> FileContent(string path, int line, int num);
    }
}
