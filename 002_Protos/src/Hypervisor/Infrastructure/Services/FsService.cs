/*
 * Maps the file-system service interface onto remote calls. Each remote method builds a protobuf
 * request and sends it through one keyed remote-call provider to the SystemFile function group, at
 * an offset chosen per operation, then maps the reply into core models. The provider is the only
 * state the class holds. Private helpers translate between core enums and protobuf enums and throw
 * ArgumentOutOfRangeException on values they don't map. Calc is built on Property, and FileContent
 * reads text lines by calling the chunk-indexed DownLoadFile in a loop.
 */
using Google.Protobuf;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.Fs.Services;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos;
using Protos.OS.File;
using Protos.OS.FileTransfer;
using Protos.OS.Log;
using FileOperateType = Hypervisor.Core.Enums.FileOperateType;

namespace Hypervisor.Infrastructure.Services;

public class FsService : IFsService
{
    /// <summary>
    /// Resolved once in the constructor and used by every method that makes a remote call.
    /// </summary>
    private readonly IRemoteCallProvider _callProvider;

    public FsService(IServiceProvider provider)
    {
        // GetRequiredKeyedService throws when nothing is registered under the key "AOI", so a
        // missing registration fails at construction rather than on the first call.
        _callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("AOI");
    }

    public async Task<List<Core.Fs.Services.LogEntry>> GetSystemLogs(string type)
    {
        // Enum.TryParse here is case-sensitive, and it also accepts numeric strings, even ones no
        // member defines; a name that doesn't match, or null, throws ParamsErrorException before
        // any remote call is made.
        if (!Enum.TryParse(type, out LogFileType fileType))
        {
            throw new ParamsErrorException();
        }

        var request = new SystemLogsInput()
        {
            Type = fileType
        };

        var logs = await _callProvider.Request<SystemLogsInput, SystemLogsOutput>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.SystemLogs,
            request);

        // ToDateTime yields UTC, which is shifted to the server's local time, and the protobuf log
        // type is turned into its enum name.
        return logs.Logs.Select(x => new Core.Fs.Services.LogEntry
        {
            Id = x.Id,
            LogType = x.Type.ToString(),
            Path = x.Path,
            DateTime = x.Timestamp.ToDateTime().ToLocalTime(),
            Size = x.Size
        }).ToList();
    }

    public Task<List<string>> GetLogsTypes()
    {
        // Built locally without a remote call; Undefine is removed so it is not offered as a log
        // type.
        var list = Enum.GetNames(typeof(LogFileType)).ToList();
        list.Remove(LogFileType.Undefine.ToString());
        return Task.FromResult(list);
    }

    public async Task<List<Core.Models.FileEntry>> GetSystemFiles(string path)
    {
        var request = new FsListInput()
        {
            Path = path,
        };

        var fs = await _callProvider.Request<FsListInput, FsListOutput>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.SystemFileList,
            request);

        // Size is left null only when Type is exactly "dir", so directories carry no size while
        // any other type string keeps the reported size.
        return fs.Entries.Select(x => new Core.Models.FileEntry
        {
            ModifiedTime = x.ModifiedTime.ToDateTime().ToLocalTime(),
            Name = x.Name,
            Permissions = x.Permissions,
            Type = x.Type,
            Size = x.Type == "dir" ? null : x.Size,
            Owner = x.Owner,
        }).ToList();
    }

    /// <summary>
    /// Makes one SystemFileTransfer call and wraps the single chunk it returns in a one-element
    /// list; it does not loop over TotalChunks.
    /// </summary>
    public async Task<List<Core.Models.FileChunk>> DownLoadFile(string path)
    {
        var request = new FileTransferRequest()
        {
            Filepath = path
        };

        var file = await _callProvider.Request<FileTransferRequest, FileTransferResponse>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.SystemFileTransfer,
            request);

        // A Status other than Success returns an empty list instead of throwing, so callers have to treat an
        // empty list as failure.
        if (file.Status != FiletransferStatus.Success)
        {
            return new List<Core.Models.FileChunk>();
        }

        var transferFile = new Core.Models.FileChunk()
        {
            TotalChunks = file.Chunk.TotalChunks,
            FileName = file.Chunk.Filename,
            Data = file.Chunk.Data.ToByteArray(),
            Md5Checksum = file.Chunk.Md5Checksum,
            ChunkId = file.Chunk.ChunkId
        };

        return [transferFile];
    }

    /// <summary>
    /// Fetches one chunk by index through FsDownload; FileContent calls this repeatedly with
    /// chunkId 0, 1, 2 and so on.
    /// </summary>
    public async Task<Core.Models.FileChunk> DownLoadFile(string path, int chunkId)
    {
        var request = new FsDownloadReq()
        {
            FilePath = path,
            ChunkId = chunkId
        };

        var file = await _callProvider.Request<FsDownloadReq, FsDownloadRsp>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.FsDownload,
            request);

        // Any error code yields a default FileChunk instead of an exception, so a failure shows
        // only as fields left at their defaults.
        if (file.AoiErrorCode != AoiCommon.AoiErrorCode.Success)
        {
            return new Core.Models.FileChunk();
        }

        return new Core.Models.FileChunk()
        {
            TotalChunks = file.FsChunk.TotalChunks,
            FileName = file.FsChunk.Filename,
            Data = file.FsChunk.Data.ToByteArray(),
            Md5Checksum = file.FsChunk.Md5Checksum,
            ChunkId = file.FsChunk.ChunkId
        };
    }

    /// <summary>
    /// Paged listing that returns the server's total count, the entries of the requested page and
    /// the converted error code.
    /// </summary>
    public async Task<(long Total, List<Core.Models.FileEntry> Entries, AoiErrorCode Code)> GetSystemFiles(string path,
        int pageNumber, int pageSize, Core.Enums.FileOrderBy orderBy, FileOrderType orderType)
    {
        // Unmapped orderBy or orderType values throw ArgumentOutOfRangeException before any
        // request is sent.
        var fsOrder = orderBy switch
        {
            Core.Enums.FileOrderBy.ModifiedTime => FsListOrderBy.ModifiedTime,
            Core.Enums.FileOrderBy.FileName => FsListOrderBy.FileName,
            Core.Enums.FileOrderBy.FileSize => FsListOrderBy.FileSize,
            Core.Enums.FileOrderBy.FileType => FsListOrderBy.FileType,
            _ => throw new ArgumentOutOfRangeException(nameof(orderBy), orderBy, null)
        };

        var fsOrderType = orderType switch
        {
            FileOrderType.Asc => FsListOrderType.Asc,
            FileOrderType.Desc => FsListOrderType.Desc,
            _ => throw new ArgumentOutOfRangeException(nameof(orderType), orderType, null)
        };

        var request = new FsPagiationListInput()
        {
            Path = path,
            PageNumber = pageNumber,
            PageSize = pageSize,
            OrderBy = fsOrder,
            OrderType = fsOrderType,
        };

        var fs = await _callProvider.Request<FsPagiationListInput, FsPaginationListOutput>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.SystemFilePagiationList,
            request);

        // On failure the total is 0 and the entry list is empty, and the converted error code is
        // carried in the third item.
        if (fs.AoiErrorCode != AoiCommon.AoiErrorCode.Success)
        {
            return (0, [], Convert(fs.AoiErrorCode));
        }

        // Same mapping as the unpaged listing: local times, and no size for "dir" entries.
        var files = fs.Entries.Select(x => new Core.Models.FileEntry
        {
            ModifiedTime = x.ModifiedTime.ToDateTime().ToLocalTime(),
            Name = x.Name,
            Permissions = x.Permissions,
            Type = x.Type,
            Size = x.Type == "dir" ? null : x.Size,
            Owner = x.Owner,
        }).ToList();
        // The code here is always Success, which Convert turns into RequestSuccess.
        return (fs.Total, files, Convert(fs.AoiErrorCode));
    }

    /// <summary>
    /// Sends the whole file in one request and passes the server's success flag and message through
    /// unchanged.
    /// </summary>
    public async Task<(bool Result, string Message)> FileUploadAsync(string path, string fileName, byte[] datas,
        string md5check)
    {
        // ByteString.CopyFrom copies the array, so later changes to datas don't alter the request.
        var upload = new FileUploadRequest
        {
            Data = ByteString.CopyFrom(datas),
            FileName = fileName,
            FilePath = path,
            Md5Checksum = md5check,
        };

        var file = await _callProvider.Request<FileUploadRequest, FileUploadResponse>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.FileUpload,
            upload);

        return (file.Success, file.ErrorMessage);
    }

    public async Task<(FileProprty? Property, Core.Enums.AoiErrorCode Code)> Property(
        string path, Core.Models.FileType fileType, string userName)
    {
        // FileType values other than Dir and File leave FileTypeNone in the request rather than
        // throwing, unlike the FsType helper used by Operate.
        var fsType = Protos.OS.File.FsType.FileTypeNone;
        switch (fileType)
        {
            case Core.Models.FileType.Dir:
                fsType = Protos.OS.File.FsType.FileTypeDir;
                break;
            case Core.Models.FileType.File:
                fsType = Protos.OS.File.FsType.FileTypeFile;
                break;
        }

        var request = new FsOpReq()
        {
            OpType = Protos.OS.File.FsOpType.Info,
            FsType = fsType,
            UserName = userName
        };
        // An Info request carries the single path being inspected.
        request.SourcePath.Add(path);

        var file = await _callProvider.Request<FsOpReq, FsOpRsp>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.FileOp,
            request);

        if (file.AoiErrorCode == AoiCommon.AoiErrorCode.Success)
        {
            // Unlike the listings, these timestamps are not converted to local time, and
            // FileType(...) throws when the server reports a type other than file or dir.
            var result = new FileProprty
            {
                AccessedTime = file.FsInfo.AccessedTime.ToDateTime(),
                CreateTime = file.FsInfo.CreatedTime.ToDateTime(),
                FileType = FileType(file.FsInfo.Type),
                Group = file.FsInfo.Group,
                ModifiedTime = file.FsInfo.ModifiedTime.ToDateTime(),
                Owner = file.FsInfo.Owner,
                Path = path,
                Permissions = file.FsInfo.Permissions,
                Size = file.FsInfo.Size
            };
            // Property stays null on every non-success code, so callers can test the code before
            // reading it.
            return (result, Convert(file.AoiErrorCode));
        }

        return (null, Convert(file.AoiErrorCode));
    }

    /// <summary>
    /// Maps only the file and dir protobuf types; anything else, including FileTypeNone, throws.
    /// </summary>
    private static Core.Models.FileType FileType(FsType fsOp)
    {
        switch (fsOp)
        {
            case Protos.OS.File.FsType.FileTypeFile:
                return Core.Models.FileType.File;
            case Protos.OS.File.FsType.FileTypeDir:
                return Core.Models.FileType.Dir;
        }

        throw new ArgumentOutOfRangeException(nameof(fsOp), fsOp, null);
    }

    /// <summary>
    /// One-to-one translation of remote error codes into core codes; only Success is renamed, to
    /// RequestSuccess. A code outside these cases throws ArgumentOutOfRangeException, which
    /// surfaces from whichever public method called it.
    /// </summary>
    private static AoiErrorCode Convert(AoiCommon.AoiErrorCode code)
    {
        switch (code)
        {
            case AoiCommon.AoiErrorCode.None:
                return AoiErrorCode.None;
            case AoiCommon.AoiErrorCode.Success:
                return AoiErrorCode.RequestSuccess;
            case AoiCommon.AoiErrorCode.Failed:
                return AoiErrorCode.Failed;
            case AoiCommon.AoiErrorCode.NoPermission:
                return AoiErrorCode.NoPermission;
            case AoiCommon.AoiErrorCode.FileNotFound:
                return AoiErrorCode.FileNotFound;
            case AoiCommon.AoiErrorCode.DirectoryNotFound:
                return AoiErrorCode.DirectoryNotFound;
            case AoiCommon.AoiErrorCode.FileAlreadyExists:
                return AoiErrorCode.FileAlreadyExists;
            case AoiCommon.AoiErrorCode.DirectoryAlreadyExists:
                return AoiErrorCode.DirectoryAlreadyExists;
            case AoiCommon.AoiErrorCode.InvalidFilePath:
                return AoiErrorCode.InvalidFilePath;
            case AoiCommon.AoiErrorCode.FileOperationFailed:
                return AoiErrorCode.FileOperationFailed;
            case AoiCommon.AoiErrorCode.OutOfMemory:
                return AoiErrorCode.OutOfMemory;
            case AoiCommon.AoiErrorCode.DiskFull:
                return AoiErrorCode.DiskFull;
            case AoiCommon.AoiErrorCode.FileReadFailed:
                return AoiErrorCode.FileReadFailed;
            case AoiCommon.AoiErrorCode.FileWriteFailed:
                return AoiErrorCode.FileWriteFailed;
            case AoiCommon.AoiErrorCode.UnsupportedFileFormat:
                return AoiErrorCode.UnsupportedFileFormat;
            case AoiCommon.AoiErrorCode.DirectoryReadFailed:
                return AoiErrorCode.DirectoryReadFailed;
            case AoiCommon.AoiErrorCode.Uploading:
                return AoiErrorCode.Uploading;
            case AoiCommon.AoiErrorCode.MissFileAllChunk:
                return AoiErrorCode.MissFileAllChunk;
            case AoiCommon.AoiErrorCode.MissFilePartChunk:
                return AoiErrorCode.MissFilePartChunk;
            case AoiCommon.AoiErrorCode.UploadReset:
                return AoiErrorCode.UploadReset;
            case AoiCommon.AoiErrorCode.ParentDirectoryNotExists:
                return AoiErrorCode.ParentDirectoryNotExists;
            case AoiCommon.AoiErrorCode.MissParamSourcepath:
                return AoiErrorCode.MissParamSourcepath;
            case AoiCommon.AoiErrorCode.ChmodFailed:
                return AoiErrorCode.ChmodFailed;
            case AoiCommon.AoiErrorCode.MissParamFsopreq:
                return AoiErrorCode.MissParamFsopreq;
            case AoiCommon.AoiErrorCode.ChownFailed:
                return AoiErrorCode.ChownFailed;
            case AoiCommon.AoiErrorCode.NoRecursive:
                return AoiErrorCode.NoRecursive;
            case AoiCommon.AoiErrorCode.Processing:
                return AoiErrorCode.Processing;
        }

        throw new ArgumentOutOfRangeException(nameof(code), code, null);
    }

    /// <summary>
    /// Reads a directory's size through Property with FileType.Dir; on any code other than
    /// RequestSuccess the size is 0, and the code is still returned.
    /// </summary>
    public async Task<(double Size, Core.Enums.AoiErrorCode Code)> Calc(string path, string userName)
    {
        var result = await Property(path, Core.Models.FileType.Dir, userName);
        if (result.Code == Core.Enums.AoiErrorCode.RequestSuccess)
        {
            // The tuple's Property is non-null here, because Property() only builds it when the code is Success.
            return (result.Property.Size, result.Code);
        }

        return (0, result.Code);
    }

    /// <summary>
    /// Sends a single FsOpReq carrying every source path and is the only call here that passes a
    /// fourth argument, 20000, to Request.
    /// </summary>
    public async Task<(bool Result, Core.Enums.AoiErrorCode Code)> Operate(FileOperate opt)
    {
        // FsOpType and FsType run while the request is built, so an unmapped operation or file
        // type throws before anything is sent.
        var request = new FsOpReq()
        {
            OpType = FsOpType(opt.FileOperateType),
            FsType = FsType(opt.FileType),
            Permissions = opt.Permission,
            Recursive = opt.Recursive,
            TargetPath = opt.TargetPath,
            UserName = opt.UserName,
            Owner = opt.Owner
        };

        // SourcePath is a repeated field; AddRange appends all of opt.SourcePath in order.
        request.SourcePath.AddRange(opt.SourcePath);

        var file = await _callProvider.Request<FsOpReq, FsOpRsp>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.FileOp,
            request, 20000);

        // Result is true only for Success, and the converted code is returned in every case.
        return (file.AoiErrorCode == AoiCommon.AoiErrorCode.Success, Convert(file.AoiErrorCode));
    }

    private static FsType FsType(Core.Models.FileType type)
    {
        switch (type)
        {
            case Core.Models.FileType.Dir: return Protos.OS.File.FsType.FileTypeDir;
            case Core.Models.FileType.File: return Protos.OS.File.FsType.FileTypeFile;
        }

        throw new ArgumentOutOfRangeException(nameof(type), type, null);
    }

    private static FsOpType FsOpType(FileOperateType operateType)
    {
        switch (operateType)
        {
            case FileOperateType.Create: return Protos.OS.File.FsOpType.Create;
            case FileOperateType.Cut: return Protos.OS.File.FsOpType.Cut;
            case FileOperateType.Delete: return Protos.OS.File.FsOpType.Delete;
            case FileOperateType.Rename: return Protos.OS.File.FsOpType.Rename;
            case FileOperateType.Extract: return Protos.OS.File.FsOpType.Extract;
            case FileOperateType.Chmod: return Protos.OS.File.FsOpType.Chmod;
            case FileOperateType.Copy: return Protos.OS.File.FsOpType.Copy;
            default:
                throw new ArgumentOutOfRangeException(nameof(operateType), operateType, null);
        }
    }

    /// <summary>
    /// Uploads one chunk together with the whole file's path, checksum and size; FsStatus reads
    /// back per-chunk state for the same path.
    /// </summary>
    public async Task<(bool Result, Core.Enums.AoiErrorCode Code)> FileChunkUpload(
        Core.Models.FsUploadReq req)
    {
        var request = new Protos.OS.FileTransfer.FsUploadReq()
        {
            FilePath = req.FilePath,
            Md5Checksum = req.Md5Checksum,
            Size = req.Size,
            UserName = req.UserName,
            FsChunk = new Protos.OS.FileTransfer.FsChunk()
            {
                ChunkId = req.FileChunk.ChunkId,
                ChunkSize = req.FileChunk.ChunkSize,
                Data = ByteString.CopyFrom(req.FileChunk.Data.ToArray()),
                Filename = req.FileChunk.FileName,
                Md5Checksum = req.FileChunk.Md5Checksum,
                Offset = req.FileChunk.Offset,
                TotalChunks = req.FileChunk.TotalChunks,
            }
        };

        var file = await _callProvider.Request<Protos.OS.FileTransfer.FsUploadReq, FsUploadRsp>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.FsUpload,
            request);

        return (file.AoiErrorCode == AoiCommon.AoiErrorCode.Success, Convert(file.AoiErrorCode));
    }

    /// <summary>
    /// Returns the chunks the server reports for the path, one converted code for each of them, and
    /// an overall status derived from AllAoiErrorCode.
    /// </summary>
    public async Task<(Core.Models.FsChunk[] FsChunk, Core.Enums.AoiErrorCode[] Code, Core.Models.FileUploadStatus uploadStatus)>
        FsStatus(string path)
    {
        var request = new FsUploadStatusReq()
        {
            FilePath = path
        };

        var file = await _callProvider.Request<FsUploadStatusReq, FsUploadStatusRsp>(
            AoiIdGroups.FunctionCollention.SystemFile,
            AoiOffset.SystemFileOffset.FsUploadStatus,
            request);

        var fsChunk = file.FsChunk.Select(s => new Core.Models.FsChunk
        {
            ChunkId = s.ChunkId,
            ChunkSize = s.ChunkSize,
            FileName = s.Filename,
            Md5Checksum = s.Md5Checksum,
            Offset = s.Offset,
            TotalChunks = s.TotalChunks,
            Data = s.Data.ToArray()
        }).ToArray();


        // Convert throws on an unmapped code, so one unknown per-chunk code fails the whole call.
        var aoiErrorCode = file.AoiErrorCode.Select(s => Convert(s)).ToArray();

        // Any overall code other than Uploading, Processing or Failed is reported as
        // Success, and that includes None. Only those three codes change the status.
        var uploadStatus = Core.Models.FileUploadStatus.Success;
        if (file.AllAoiErrorCode == AoiCommon.AoiErrorCode.Uploading ||
            file.AllAoiErrorCode == AoiCommon.AoiErrorCode.Processing)
        {
            uploadStatus = Core.Models.FileUploadStatus.Uploading;
        }
        else if (file.AllAoiErrorCode == AoiCommon.AoiErrorCode.Failed)
        {
            uploadStatus = Core.Models.FileUploadStatus.Failed;
        }

        return (fsChunk, aoiErrorCode, uploadStatus);
    }

    /// <summary>
    /// Reads num lines from line (counted from 0) of a text file through the chunked download,
    /// fetching chunks only until the lines wanted and the one after them are in; the flag tells
    /// whether more lines follow.
    /// </summary>
    public async Task<(string, bool)> FileContent(string path, int line, int num)
    {
        // Raw bytes from all chunks are gathered before decoding, so a multi-byte UTF-8 character
        // split across two chunks still decodes whole.
        var data = new List<byte>();
        var newLines = 0;
        var chunkId = 0;
        var totalChunks = 0;
        // A do-while loop, so chunk 0 is always fetched, even when num is 0.
        do
        {
            var chunk = await DownLoadFile(path, chunkId++);
            data.AddRange(chunk.Data);
            newLines += chunk.Data.Count(b => b == (byte)'\n');
            totalChunks = chunk.TotalChunks;
        } while (chunkId < totalChunks && newLines <= line + num);

        // Splitting gives one more element than there are newlines. For "a\nb\n" that is
        // ["a","b",""], and the trailing empty element is removed below so the result is two
        // lines; empty data ends as an empty list.
        var lines = System.Text.Encoding.UTF8.GetString(data.ToArray()).Split('\n').ToList();
        if (lines[^1].Length == 0)
        {
            lines.RemoveAt(lines.Count - 1);
        }

        // TrimEnd('\r') handles CRLF files, and a start line past the end yields an empty string
        // rather than an error.
        var content = string.Join("\n", lines.Skip(line).Take(num).Select(l => l.TrimEnd('\r')));
        return (content, lines.Count > line + num);
    }
}
