// Stand-in for the AOI agent's file transfers (SystemFile group): whole and chunked upload with its status, whole
// and chunked download, done for real on this machine's file system; each chunk received pushes the upload's status.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Protos.OS.FileTransfer;
using ErrorCode = Protos.AoiCommon.AoiErrorCode;

namespace Acp.Stubs.Agents;

public partial class AoiAgent
{
    /// <summary>The size of the chunks a file is downloaded in.</summary>
    public const int FsDownloadChunkSize = 1024 * 1024;

    /// <summary>The chunked uploads by file path: the chunks received (without data), their codes and the overall code.</summary>
    private readonly ConcurrentDictionary<string, FsUploadStatusRsp> _fsUploads = new();

    /// <summary>The whole-file MD5 of the files downloaded by chunk, by path, with the write time it was taken at.</summary>
    private readonly ConcurrentDictionary<string, (DateTime Written, string Md5)> _fsDownloadMd5s = new();

    [Handlers]
    private void FsTransferHandlers()
    {
        const AoiIdGroups.FunctionCollention group = AoiIdGroups.FunctionCollention.SystemFile;
        On<FileTransferRequest, FileTransferResponse>(group, AoiOffset.SystemFileOffset.SystemFileTransfer, input =>
        {
            if (!File.Exists(input.Filepath))
            {
                return new FileTransferResponse { Status = FiletransferStatus.Failed };
            }
            var data = File.ReadAllBytes(input.Filepath);
            return new FileTransferResponse
            {
                Status = FiletransferStatus.Success,
                Chunk = new FileChunk
                {
                    Filename = Path.GetFileName(input.Filepath),
                    Data = ByteString.CopyFrom(data),
                    TotalChunks = 1,
                    Md5Checksum = FsMd5(data),
                },
            };
        });
        On<FileUploadRequest, FileUploadResponse>(group, AoiOffset.SystemFileOffset.FileUpload, input =>
        {
            var data = input.Data.ToByteArray();
            if (input.Md5Checksum.Length > 0 && !input.Md5Checksum.Equals(FsMd5(data), StringComparison.OrdinalIgnoreCase))
            {
                return new FileUploadResponse { ErrorMessage = "MD5 checksum mismatch" };
            }
            try
            {
                File.WriteAllBytes(Path.Combine(input.FilePath, input.FileName), data);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                return new FileUploadResponse { ErrorMessage = e.Message };
            }
            return new FileUploadResponse { Success = true };
        });
        On<FsUploadReq, FsUploadRsp>(group, AoiOffset.SystemFileOffset.FsUpload, input =>
        {
            var (code, status) = FsUploadChunk(input);
            Push(group, AoiOffset.SystemFileOffset.UpdateFileUploadChunkStatus, status);
            return new FsUploadRsp { AoiErrorCode = code };
        });
        On<FsUploadStatusReq, FsUploadStatusRsp>(group, AoiOffset.SystemFileOffset.FsUploadStatus, input =>
        {
            if (!_fsUploads.TryGetValue(input.FilePath, out var status))
            {
                return new FsUploadStatusRsp { AllAoiErrorCode = ErrorCode.FileNotFound };
            }
            lock (status)
            {
                return status.Clone();
            }
        });
        On<FsDownloadReq, FsDownloadRsp>(group, AoiOffset.SystemFileOffset.FsDownload, FsDownload);
    }

    /// <summary>
    /// Writes one chunk at its offset into the file's ".part" copy; once every chunk is in, checks the whole file's
    /// MD5 and moves it into place. A chunk for a path whose upload has ended starts a new upload.
    /// </summary>
    private (ErrorCode, FsUploadStatusRsp) FsUploadChunk(FsUploadReq input)
    {
        var status = _fsUploads.AddOrUpdate(input.FilePath,
            _ => new FsUploadStatusRsp { AllAoiErrorCode = ErrorCode.Uploading },
            (_, old) => old.AllAoiErrorCode == ErrorCode.Uploading ? old : new FsUploadStatusRsp { AllAoiErrorCode = ErrorCode.Uploading });
        lock (status)
        {
            var chunk = input.FsChunk;
            var part = input.FilePath + ".part";
            var code = FsWriteChunk(part, chunk);
            var record = chunk.Clone();
            record.Data = ByteString.Empty;
            var index = status.FsChunk.ToList().FindIndex(c => c.ChunkId == chunk.ChunkId);
            if (index < 0)
            {
                status.FsChunk.Add(record);
                status.AoiErrorCode.Add(code);
            }
            else
            {
                status.FsChunk[index] = record;
                status.AoiErrorCode[index] = code;
            }
            status.LastAccess = Timestamp.FromDateTime(DateTime.UtcNow);
            if (status.AoiErrorCode.Count(c => c == ErrorCode.Success) >= chunk.TotalChunks)
            {
                using (var stream = File.OpenRead(part))
                {
                    status.AllAoiErrorCode = input.Md5Checksum.Length == 0 || input.Md5Checksum.Equals(FsMd5(stream), StringComparison.OrdinalIgnoreCase)
                        ? ErrorCode.Success
                        : ErrorCode.Failed;
                }
                if (status.AllAoiErrorCode == ErrorCode.Success)
                {
                    File.Move(part, input.FilePath, true);
                }
                else
                {
                    File.Delete(part);
                }
            }
            return (code, status.Clone());
        }
    }

    private static ErrorCode FsWriteChunk(string path, FsChunk chunk)
    {
        var data = chunk.Data.ToByteArray();
        if (chunk.Md5Checksum.Length > 0 && !chunk.Md5Checksum.Equals(FsMd5(data), StringComparison.OrdinalIgnoreCase))
        {
            return ErrorCode.Failed;
        }
        try
        {
            using var stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
            stream.Position = (long)chunk.Offset;
            stream.Write(data);
            return ErrorCode.Success;
        }
        catch (DirectoryNotFoundException)
        {
            return ErrorCode.ParentDirectoryNotExists;
        }
        catch (UnauthorizedAccessException)
        {
            return ErrorCode.NoPermission;
        }
        catch (IOException)
        {
            return ErrorCode.FileWriteFailed;
        }
    }

    private FsDownloadRsp FsDownload(FsDownloadReq input)
    {
        if (!File.Exists(input.FilePath))
        {
            return new FsDownloadRsp { AoiErrorCode = ErrorCode.FileNotFound };
        }
        using var stream = File.OpenRead(input.FilePath);
        var totalChunks = (int)Math.Max(1, (stream.Length + FsDownloadChunkSize - 1) / FsDownloadChunkSize);
        if (input.ChunkId < 0 || input.ChunkId >= totalChunks)
        {
            return new FsDownloadRsp { AoiErrorCode = ErrorCode.FileReadFailed };
        }
        var offset = (long)input.ChunkId * FsDownloadChunkSize;
        var data = new byte[Math.Min(FsDownloadChunkSize, stream.Length - offset)];
        stream.Position = offset;
        stream.ReadExactly(data);
        var written = File.GetLastWriteTimeUtc(input.FilePath);
        if (!_fsDownloadMd5s.TryGetValue(input.FilePath, out var md5) || md5.Written != written)
        {
            stream.Position = 0;
            md5 = _fsDownloadMd5s[input.FilePath] = (written, FsMd5(stream));
        }
        return new FsDownloadRsp
        {
            FsChunk = new FsChunk
            {
                Filename = Path.GetFileName(input.FilePath),
                ChunkId = input.ChunkId,
                Data = ByteString.CopyFrom(data),
                TotalChunks = totalChunks,
                Md5Checksum = FsMd5(data),
                Offset = (ulong)offset,
                ChunkSize = (uint)data.Length,
            },
            DirPath = Path.GetDirectoryName(input.FilePath) ?? "",
            Size = (ulong)stream.Length,
            Md5Checksum = md5.Md5,
            AoiErrorCode = ErrorCode.Success,
        };
    }

    private static string FsMd5(byte[] data) => Convert.ToHexStringLower(MD5.HashData(data));

    private static string FsMd5(Stream data) => Convert.ToHexStringLower(MD5.HashData(data));
}
