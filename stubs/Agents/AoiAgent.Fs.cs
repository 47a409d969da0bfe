// Stand-in for the AOI agent's file functions (SystemFile group): listing, paged listing, file operations and
// system logs, done for real on this machine's file system.
using System.Diagnostics;
using System.Formats.Tar;
using System.IO.Compression;
using Google.Protobuf.WellKnownTypes;
using Protos.OS.File;
using Protos.OS.Log;
using ErrorCode = Protos.AoiCommon.AoiErrorCode;

namespace Acp.Stubs.Agents;

public partial class AoiAgent
{
    /// <summary>The folder the system logs are read from.</summary>
    public string FsLogFolder { get; set; } = "/var/log";

    [Handlers]
    private void FsHandlers()
    {
        const AoiIdGroups.FunctionCollention group = AoiIdGroups.FunctionCollention.SystemFile;
        On<FsListInput, FsListOutput>(group, AoiOffset.SystemFileOffset.SystemFileList, input =>
        {
            var output = new FsListOutput();
            output.Entries.AddRange(FsEntries(new DirectoryInfo(input.Path).GetFileSystemInfos()));
            return output;
        });
        On<FsPagiationListInput, FsPaginationListOutput>(group, AoiOffset.SystemFileOffset.SystemFilePagiationList, FsPage);
        On<FsOpReq, FsOpRsp>(group, AoiOffset.SystemFileOffset.FileOp, input =>
        {
            try
            {
                return FsOp(input);
            }
            catch (Exception e)
            {
                return new FsOpRsp { AoiErrorCode = FsError(e) };
            }
        });
        On<SystemLogsInput, SystemLogsOutput>(group, AoiOffset.SystemFileOffset.SystemLogs, FsLogs);
    }

    private static FsPaginationListOutput FsPage(FsPagiationListInput input)
    {
        if (!Directory.Exists(input.Path))
        {
            return new FsPaginationListOutput { AoiErrorCode = ErrorCode.DirectoryNotFound };
        }
        var infos = new DirectoryInfo(input.Path).GetFileSystemInfos();
        IEnumerable<FileSystemInfo> ordered = input.OrderBy switch
        {
            FsListOrderBy.ModifiedTime => infos.OrderBy(i => i.LastWriteTimeUtc),
            FsListOrderBy.FileType => infos.OrderBy(i => i is FileInfo).ThenBy(i => i.Name, StringComparer.Ordinal),
            FsListOrderBy.FileSize => infos.OrderBy(FsSize),
            _ => infos.OrderBy(i => i.Name, StringComparer.Ordinal),
        };
        if (input.OrderType == FsListOrderType.Desc)
        {
            ordered = ordered.Reverse();
        }
        var output = new FsPaginationListOutput { Total = infos.Length, AoiErrorCode = ErrorCode.Success };
        output.Entries.AddRange(FsEntries(ordered.Skip((Math.Max(input.PageNumber, 1) - 1) * input.PageSize).Take(input.PageSize).ToList()));
        return output;
    }

    private static List<FileEntry> FsEntries(IReadOnlyList<FileSystemInfo> infos)
    {
        var owners = FsOwners(infos.Select(i => i.FullName).ToList());
        return infos.Select((info, i) => new FileEntry
        {
            Name = info.Name,
            Type = info is DirectoryInfo ? "dir" : "file",
            ModifiedTime = Timestamp.FromDateTime(info.LastWriteTimeUtc),
            Permissions = FsPermissions(info.UnixFileMode),
            Owner = owners[i].Owner,
            Size = (ulong)FsSize(info),
        }).ToList();
    }

    private static long FsSize(FileSystemInfo info) => info is FileInfo { Exists: true } file ? file.Length : 0;

    private static FsOpRsp FsOp(FsOpReq input)
    {
        var sources = input.SourcePath;
        if (sources.Count == 0)
        {
            return new FsOpRsp { AoiErrorCode = ErrorCode.MissParamSourcepath };
        }
        switch (input.OpType)
        {
            case FsOpType.Info:
                return FsInfo(sources[0]);
            case FsOpType.Create:
                foreach (var path in sources)
                {
                    if (Path.Exists(path))
                    {
                        return new FsOpRsp { AoiErrorCode = Directory.Exists(path) ? ErrorCode.DirectoryAlreadyExists : ErrorCode.FileAlreadyExists };
                    }
                    if (!Directory.Exists(Path.GetDirectoryName(path)))
                    {
                        return new FsOpRsp { AoiErrorCode = ErrorCode.ParentDirectoryNotExists };
                    }
                    if (input.FsType == FsType.FileTypeDir)
                    {
                        Directory.CreateDirectory(path);
                    }
                    else
                    {
                        File.Create(path).Dispose();
                    }
                }
                break;
            case FsOpType.Delete:
                foreach (var path in sources)
                {
                    if (Directory.Exists(path))
                    {
                        if (!input.Recursive && Directory.EnumerateFileSystemEntries(path).Any())
                        {
                            return new FsOpRsp { AoiErrorCode = ErrorCode.NoRecursive };
                        }
                        Directory.Delete(path, true);
                    }
                    else if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    else
                    {
                        return new FsOpRsp { AoiErrorCode = ErrorCode.FileNotFound };
                    }
                }
                break;
            case FsOpType.Rename:
                // The target is a new name in the source's folder, or a whole path.
                return FsMove(sources[0], Path.Combine(Path.GetDirectoryName(sources[0])!, input.TargetPath), false);
            case FsOpType.Copy:
            case FsOpType.Cut:
                if (!Directory.Exists(input.TargetPath))
                {
                    return new FsOpRsp { AoiErrorCode = ErrorCode.DirectoryNotFound };
                }
                foreach (var path in sources)
                {
                    var result = FsMove(path, Path.Combine(input.TargetPath, Path.GetFileName(path.TrimEnd('/'))), input.OpType == FsOpType.Copy);
                    if (result.AoiErrorCode != ErrorCode.Success)
                    {
                        return result;
                    }
                }
                break;
            case FsOpType.Extract:
                FsExtract(sources[0], input.TargetPath.Length > 0 ? input.TargetPath : Path.GetDirectoryName(sources[0])!);
                break;
            case FsOpType.Chmod:
                if (input.Permissions.Length == 0 || input.Permissions.Any(c => c is < '0' or > '7'))
                {
                    return new FsOpRsp { AoiErrorCode = ErrorCode.ChmodFailed };
                }
                var mode = (UnixFileMode)Convert.ToInt32(input.Permissions, 8);
                foreach (var path in sources)
                {
                    var paths = input.Recursive && Directory.Exists(path)
                        ? Directory.GetFileSystemEntries(path, "*", SearchOption.AllDirectories).Prepend(path).ToList()
                        : [path];
                    paths.ForEach(p => File.SetUnixFileMode(p, mode));
                }
                break;
            default:
                return new FsOpRsp { AoiErrorCode = ErrorCode.Failed };
        }
        return new FsOpRsp { AoiErrorCode = ErrorCode.Success };
    }

    private static FsOpRsp FsInfo(string path)
    {
        FileSystemInfo info = Directory.Exists(path) ? new DirectoryInfo(path) : new FileInfo(path);
        if (!info.Exists)
        {
            return new FsOpRsp { AoiErrorCode = ErrorCode.FileNotFound };
        }
        var owner = FsOwners([path])[0];
        var size = info is DirectoryInfo dir
            ? dir.EnumerateFiles("*", new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true }).Sum(f => f.Length)
            : FsSize(info);
        return new FsOpRsp
        {
            AoiErrorCode = ErrorCode.Success,
            FsInfo = new FsInfo
            {
                Path = path,
                Type = info is DirectoryInfo ? FsType.FileTypeDir : FsType.FileTypeFile,
                Size = (ulong)size,
                Owner = owner.Owner,
                Group = owner.Group,
                Permissions = FsPermissions(info.UnixFileMode),
                CreatedTime = Timestamp.FromDateTime(info.CreationTimeUtc),
                ModifiedTime = Timestamp.FromDateTime(info.LastWriteTimeUtc),
                AccessedTime = Timestamp.FromDateTime(info.LastAccessTimeUtc),
            },
        };
    }

    /// <summary>Moves, or with copy copies, a file or folder to a target that must not exist yet.</summary>
    private static FsOpRsp FsMove(string source, string target, bool copy)
    {
        if (Path.Exists(target))
        {
            return new FsOpRsp { AoiErrorCode = Directory.Exists(target) ? ErrorCode.DirectoryAlreadyExists : ErrorCode.FileAlreadyExists };
        }
        if (!Directory.Exists(source))
        {
            if (copy)
            {
                File.Copy(source, target);
            }
            else
            {
                File.Move(source, target);
            }
        }
        else if (!copy)
        {
            Directory.Move(source, target);
        }
        else
        {
            Directory.CreateDirectory(target);
            foreach (var entry in new DirectoryInfo(source).GetFileSystemInfos())
            {
                FsMove(entry.FullName, Path.Combine(target, entry.Name), true);
            }
        }
        return new FsOpRsp { AoiErrorCode = ErrorCode.Success };
    }

    private static void FsExtract(string archive, string target)
    {
        if (archive.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
        {
            ZipFile.ExtractToDirectory(archive, target);
        }
        else if (archive.EndsWith(".tar.gz", StringComparison.OrdinalIgnoreCase) || archive.EndsWith(".tgz", StringComparison.OrdinalIgnoreCase))
        {
            using var stream = new GZipStream(File.OpenRead(archive), CompressionMode.Decompress);
            TarFile.ExtractToDirectory(stream, target, false);
        }
        else if (archive.EndsWith(".tar", StringComparison.OrdinalIgnoreCase))
        {
            TarFile.ExtractToDirectory(archive, target, false);
        }
        else
        {
            throw new InvalidDataException(archive);
        }
    }

    private static ErrorCode FsError(Exception e) => e switch
    {
        FileNotFoundException => ErrorCode.FileNotFound,
        DirectoryNotFoundException => ErrorCode.DirectoryNotFound,
        UnauthorizedAccessException => ErrorCode.NoPermission,
        InvalidDataException => ErrorCode.UnsupportedFileFormat,
        ArgumentException => ErrorCode.InvalidFilePath,
        IOException => ErrorCode.FileOperationFailed,
        _ => ErrorCode.Failed,
    };

    /// <summary>The permissions as ls writes them, e.g. rwxr-xr-x.</summary>
    private static string FsPermissions(UnixFileMode mode) =>
        string.Concat(Enumerable.Range(0, 9).Select(i => ((int)mode & (1 << (8 - i))) != 0 ? "rwx"[i % 3] : '-'));

    /// <summary>Owner and group of each path, read with stat(1); empty where it cannot tell.</summary>
    private static List<(string Owner, string Group)> FsOwners(IReadOnlyList<string> paths)
    {
        var owners = paths.Select(_ => (Owner: "", Group: "")).ToList();
        if (paths.Count == 0)
        {
            return owners;
        }
        var start = new ProcessStartInfo("stat") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var argument in new[] { "-c", "%U %G", "--" }.Concat(paths))
        {
            start.ArgumentList.Add(argument);
        }
        using var process = Process.Start(start)!;
        // stderr is drained on a thread of its own, so that no call of the agent waits on the thread pool.
        var errors = Task.Factory.StartNew(process.StandardError.ReadToEnd, CancellationToken.None,
            TaskCreationOptions.LongRunning, TaskScheduler.Default);
        var lines = process.StandardOutput.ReadToEnd().Split('\n');
        process.WaitForExit();
        errors.Wait();
        if (process.ExitCode == 0)
        {
            for (var i = 0; i < owners.Count; i++)
            {
                var parts = lines[i].Split(' ');
                owners[i] = (parts[0], parts[1]);
            }
        }
        return owners;
    }

    /// <summary>
    /// The log files under the log folder of the type asked (All: every one). System logs are the kernel's and
    /// syslog's, runtime logs the real-time runtime's; the rest are services'.
    /// </summary>
    private SystemLogsOutput FsLogs(SystemLogsInput input)
    {
        var output = new SystemLogsOutput();
        var files = new DirectoryInfo(FsLogFolder)
            .EnumerateFiles("*", new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true })
            .OrderBy(f => f.FullName, StringComparer.Ordinal);
        foreach (var file in files)
        {
            var type = new[] { "syslog", "kern", "messages", "dmesg", "auth", "boot" }.Any(file.Name.StartsWith) ? LogFileType.System
                : file.Name.StartsWith("rte") || file.Name.Contains("runtime") ? LogFileType.Runtime
                : LogFileType.Service;
            if (input.Type == LogFileType.All || input.Type == type)
            {
                output.Logs.Add(new SystemLog
                {
                    Id = output.Logs.Count + 1,
                    Type = type,
                    Path = file.FullName,
                    Timestamp = Timestamp.FromDateTime(file.LastWriteTimeUtc),
                    Size = (ulong)file.Length,
                });
            }
        }
        return output;
    }
}
