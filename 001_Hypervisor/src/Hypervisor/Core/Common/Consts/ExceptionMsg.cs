/*
 * Holds the generic internal system error message, tagged with business type ExceptionMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 异常基础消息
/// </summary>
public class ExceptionMsg : IExceptionMsg
{
    public const string SystemInternalError = "系统内部错误";

    public string BusinessType => nameof(ExceptionMsg);
}
