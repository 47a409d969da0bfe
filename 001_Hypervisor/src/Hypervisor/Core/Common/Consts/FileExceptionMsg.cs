/*
 * Holds the file-not-found message text, tagged with business type FileExceptionMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 文件异常消息
/// </summary>
public class FileExceptionMsg : IExceptionMsg
{
    public const string FileNotExist = "文件不存在";

    public string BusinessType => nameof(FileExceptionMsg);
}
