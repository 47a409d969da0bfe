/*
 * Maps each AoiErrorCode to a fixed Chinese message for display, with one switch arm per named
 * code.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Tools;

/// <summary>
/// Turns the AOI agent's error codes into the messages shown to the user.
/// </summary>
public static class AoiErrorCodeConvert
{
    /// <summary>
    /// A stateless lookup that never throws. None gives the generic unknown-error text. Any value
    /// without its own arm, such as an int cast the enum does not name, gives the same text with
    /// the numeric code appended after a colon. A new enum member needs a new arm here, or it falls
    /// to that generic text.
    /// </summary>
    public static string Convert(AoiErrorCode code) => code switch
    {
        AoiErrorCode.None => "未知错误",
        AoiErrorCode.RequestSuccess => "成功",
        AoiErrorCode.Failed => "操作失败",
        AoiErrorCode.NoPermission => "没有权限",
        AoiErrorCode.FileNotFound => "文件不存在",
        AoiErrorCode.DirectoryNotFound => "目录不存在",
        AoiErrorCode.FileAlreadyExists => "文件已存在",
        AoiErrorCode.DirectoryAlreadyExists => "目录已存在",
        AoiErrorCode.InvalidFilePath => "文件路径无效",
        AoiErrorCode.FileOperationFailed => "文件操作失败",
        AoiErrorCode.OutOfMemory => "内存不足",
        AoiErrorCode.DiskFull => "磁盘已满",
        AoiErrorCode.FileReadFailed => "文件读取失败",
        AoiErrorCode.FileWriteFailed => "文件写入失败",
        AoiErrorCode.UnsupportedFileFormat => "不支持的文件格式",
        AoiErrorCode.DirectoryReadFailed => "目录读取失败",
        AoiErrorCode.Uploading => "文件正在上传",
        AoiErrorCode.MissFileAllChunk => "文件分片全部缺失",
        AoiErrorCode.MissFilePartChunk => "文件分片部分缺失",
        AoiErrorCode.UploadReset => "上传已重置",
        AoiErrorCode.ParentDirectoryNotExists => "上级目录不存在",
        AoiErrorCode.MissParamSourcepath => "缺少源路径",
        AoiErrorCode.ChmodFailed => "修改权限失败",
        AoiErrorCode.MissParamFsopreq => "缺少文件操作参数",
        AoiErrorCode.ChownFailed => "修改所有者失败",
        AoiErrorCode.NoRecursive => "目录操作需要递归",
        AoiErrorCode.Processing => "正在处理",
        _ => $"未知错误:{(int)code}"
    };
}
