/*
 * Holds message texts for an undetected fifth network port and for failed local IO mode switching
 * or reading, tagged IOConfigMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// IO配置消息
/// </summary>
public class IOConfigMsg : IExceptionMsg
{
    public const string FiveNetworkCadNotFindPlaceCheckBIOS = "未检测到第五网口，请检查BIOS设置 !";
    public const string LocalIOSwitchFail = "本地IO模式切换失败";
    public const string LocalIOGetFail = "本地IO模式获取失败";

    public string BusinessType => nameof(IOConfigMsg);
}
