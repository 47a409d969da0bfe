/*
 * Holds the message text for a failed double-domain desktop operation, tagged with business type
 * DoubleDomainMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 双域异常消息
/// </summary>
public class DoubleDomainMsg : IExceptionMsg
{
    public const string DesktopOperateErrorPlaceRetry="桌面操作失败,请稍后重试";
    
    public string BusinessType => nameof(DoubleDomainMsg);
}
