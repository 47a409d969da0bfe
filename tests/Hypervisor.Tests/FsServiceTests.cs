using System.Security.Cryptography;
using System.Text;
using Acp.Stubs.Agents;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Protos.OS.FileTransfer;
using Xunit;
using FsUploadReq = Hypervisor.Core.Models.FsUploadReq;
using FsChunk = Hypervisor.Core.Models.FsChunk;

namespace Hypervisor.Tests;

/// <summary>
/// The file service over the stand-in AOI agent, in a temporary folder of this machine.
/// </summary>
public sealed class FsServiceTests : IDisposable
{
    private readonly IFsService _fs = TestServices.Get<IFsService>();
    private readonly string _dir = Directory.CreateTempSubdirectory("fs-tests").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    private string Put(string name, string text)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    private static string Md5(byte[] data) => Convert.ToHexStringLower(MD5.HashData(data));

    private Task<(bool Result, AoiErrorCode Code)> Upload(string path, byte[] data, int chunkSize, int chunkId, string md5)
    {
        var part = data.Skip(chunkId * chunkSize).Take(chunkSize).ToArray();
        return _fs.FileChunkUpload(new FsUploadReq
        {
            FilePath = path,
            UserName = "",
            Size = (ulong)data.Length,
            Md5Checksum = md5,
            FileChunk = new FsChunk
            {
                FileName = Path.GetFileName(path),
                ChunkId = chunkId,
                Data = part,
                TotalChunks = (data.Length + chunkSize - 1) / chunkSize,
                Md5Checksum = Md5(part),
                Offset = (ulong)(chunkId * chunkSize),
                ChunkSize = (uint)part.Length,
            },
        });
    }

    [Fact]
    public async Task ListsTheFolderPagesInTheOrderAskedAndReadsTheLogFolder()
    {
        Put("a.txt", "abc");
        Put("b.txt", "0123456789");
        Directory.CreateDirectory(Path.Combine(_dir, "sub"));

        var all = await _fs.GetSystemFiles(_dir);
        Assert.Equal(["a.txt", "b.txt", "sub"], all.Select(e => e.Name).Order());
        Assert.Equal((3.0, "file"), (all.Single(e => e.Name == "a.txt").Size, all.Single(e => e.Name == "a.txt").Type));
        Assert.Null(all.Single(e => e.Name == "sub").Size);

        var bySize = await _fs.GetSystemFiles(_dir, 1, 2, FileOrderBy.FileSize, FileOrderType.Desc);
        Assert.Equal((3L, AoiErrorCode.RequestSuccess), (bySize.Total, bySize.Code));
        Assert.Equal(["b.txt", "a.txt"], bySize.Entries.Select(e => e.Name));
        var byName = await _fs.GetSystemFiles(_dir, 2, 2, FileOrderBy.FileName, FileOrderType.Asc);
        Assert.Equal(["sub"], byName.Entries.Select(e => e.Name));

        var missing = await _fs.GetSystemFiles(Path.Combine(_dir, "none"), 1, 2, FileOrderBy.FileName, FileOrderType.Asc);
        Assert.Equal((0L, AoiErrorCode.DirectoryNotFound), (missing.Total, missing.Code));

        var folder = StandInAgents.Aoi.FsLogFolder;
        StandInAgents.Aoi.FsLogFolder = _dir;
        try
        {
            var syslog = Put("syslog", "boot");
            var logs = await _fs.GetSystemLogs("System");
            Assert.Equal((syslog, "System"), (logs.Single().Path, logs.Single().LogType));
            Assert.Equal(3, (await _fs.GetSystemLogs("All")).Count);
            Assert.DoesNotContain("Undefine", await _fs.GetLogsTypes());
        }
        finally
        {
            StandInAgents.Aoi.FsLogFolder = folder;
        }
    }

    [Fact]
    public async Task ChunkedUploadShowsItsStatusAndDownloadsWholeAndByChunk()
    {
        var data = RandomNumberGenerator.GetBytes(AoiAgent.FsDownloadChunkSize * 5 / 2);
        var path = Path.Combine(_dir, "big.bin");
        const int chunkSize = AoiAgent.FsDownloadChunkSize;

        Assert.Equal((true, AoiErrorCode.RequestSuccess), await Upload(path, data, chunkSize, 2, Md5(data)));
        Assert.Equal((true, AoiErrorCode.RequestSuccess), await Upload(path, data, chunkSize, 0, Md5(data)));
        var (_, _, uploading) = await _fs.FsSatatus(path);
        Assert.Equal(FileUploadStatus.Uploading, uploading);
        Assert.False(File.Exists(path));
        await Upload(path, data, chunkSize, 1, Md5(data));

        var (chunks, codes, status) = await _fs.FsSatatus(path);
        Assert.Equal(FileUploadStatus.Success, status);
        Assert.Equal([2, 0, 1], chunks.Select(c => c.ChunkId));
        Assert.All(codes, c => Assert.Equal(AoiErrorCode.RequestSuccess, c));

        var whole = Assert.Single(await _fs.DownLoadFile(path));
        Assert.Equal(data, whole.Data);
        var first = await _fs.DownLoadFile(path, 0);
        Assert.Equal(("big.bin", 3), (first.FileName, first.TotalChunks));
        var parts = new[] { first, await _fs.DownLoadFile(path, 1), await _fs.DownLoadFile(path, 2) };
        Assert.Equal(data, parts.SelectMany(p => p.Data));
        Assert.All(parts, p => Assert.Equal(Md5(p.Data), p.Md5Checksum));
    }

    [Fact]
    public async Task ChunkStatusIsPushedToTheRegisteredHandler()
    {
        var provider = TestServices.Get<IServiceProvider>().GetRequiredKeyedService<IRemoteCallProvider>("AOI");
        var pushed = new TaskCompletionSource<FsUploadStatusRsp>(TaskCreationOptions.RunContinuationsAsynchronously);
        var group = Protos.AoiIdGroups.FunctionCollention.SystemFile;
        var offset = Protos.AoiOffset.SystemFileOffset.UpdateFileUploadChunkStatus;
        provider.AddMessageHandler(group, offset, new MessageHandler<FsUploadStatusRsp>(s => pushed.TrySetResult(s)));
        try
        {
            var data = Encoding.UTF8.GetBytes("one chunk");
            var path = Path.Combine(_dir, "bad.txt");
            await Upload(path, data, data.Length, 0, "not the md5");

            var status = await pushed.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal(Protos.AoiCommon.AoiErrorCode.Failed, status.AllAoiErrorCode);
            Assert.Equal(("bad.txt", 0), (status.FsChunk.Single().Filename, status.FsChunk.Single().ChunkId));
            Assert.Equal(FileUploadStatus.Failed, (await _fs.FsSatatus(path)).uploadStatus);
            Assert.False(File.Exists(path));
        }
        finally
        {
            provider.DeleteMessageHandler(group, offset);
        }
    }

    [Fact]
    public async Task FileOperationsAreSeenByTheNextListing()
    {
        var source = Put("a.txt", "abc");
        var sub = Path.Combine(_dir, "sub");
        Task<(bool Result, AoiErrorCode Code)> Operate(FileOperateType type, string target, bool recursive, params string[] sources) =>
            _fs.Operate(new FileOperate
            {
                FileOperateType = type, SourcePath = [.. sources], TargetPath = target, FileType = FileType.File,
                UserName = "", Permission = "", Owner = "", Recursive = recursive,
            });
        async Task<IEnumerable<string?>> Names(string path) => (await _fs.GetSystemFiles(path)).Select(e => e.Name).Order();

        Assert.True((await _fs.Operate(new FileOperate
        {
            FileOperateType = FileOperateType.Create, SourcePath = [sub], TargetPath = "", FileType = FileType.Dir,
            UserName = "", Permission = "", Owner = "",
        })).Result);
        Assert.Equal((true, AoiErrorCode.RequestSuccess), await Operate(FileOperateType.Copy, sub, false, source));
        Assert.Equal(["a.txt"], await Names(sub));
        Assert.Equal((false, AoiErrorCode.FileAlreadyExists), await Operate(FileOperateType.Copy, sub, false, source));
        Assert.Equal((true, AoiErrorCode.RequestSuccess), await Operate(FileOperateType.Rename, "c.txt", false, source));
        Assert.Equal(["c.txt", "sub"], await Names(_dir));

        var property = await _fs.Property(Path.Combine(_dir, "c.txt"), FileType.File, "");
        Assert.Equal((FileType.File, 3UL, AoiErrorCode.RequestSuccess), (property.Prototy!.FileType, property.Prototy.Size, property.Code));
        Assert.Equal((3.0, AoiErrorCode.RequestSuccess), await _fs.Calc(sub, ""));

        Assert.Equal((false, AoiErrorCode.NoRecursive), await Operate(FileOperateType.Delete, "", false, sub));
        Assert.Equal((true, AoiErrorCode.RequestSuccess), await Operate(FileOperateType.Delete, "", true, sub));
        Assert.Equal(["c.txt"], await Names(_dir));
    }

    [Fact]
    public async Task FileContentReadsTheLinesAskedAcrossChunks()
    {
        // Lines of 100 bytes: line 10485 crosses the end of the first download chunk (1 MiB).
        var lines = Enumerable.Range(0, 30000).Select(i => $"line {i}".PadRight(99, '.')).ToList();
        var path = Put("log.txt", string.Join("\n", lines) + "\n");

        Assert.Equal((lines[10485] + "\n" + lines[10486], true), await _fs.FileContent(path, 10485, 2));
        Assert.Equal((lines[29999], false), await _fs.FileContent(path, 29999, 5));
        Assert.Equal(("a\nb", false), await _fs.FileContent(Put("short.txt", "a\r\nb"), 0, 2));
    }
}
