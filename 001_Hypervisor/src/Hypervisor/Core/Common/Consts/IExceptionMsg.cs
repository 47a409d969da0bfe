namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 异常消息公共抽象接口
/// </summary>
public interface IExceptionMsg
{
    /// <summary>
    /// Lets callers group messages by their owning class name.
    /// </summary>
    string BusinessType { get; }
}
