/*
 * Holds message texts for a failed NTP service setup and for failed time zone or time changes,
 * tagged TimeZoneExceptionMsg.
 */
namespace Hypervisor.Core.Common.Consts;

/// <summary>
/// 时区异常消息
/// </summary>
public class TimeZoneExceptionMsg : IExceptionMsg
{
    public const string NTPServiceSetError = "NTP服务设置错误";

    public const string TimeZoneOrTimeSetError = "时区/时间设置错误";

    public string BusinessType => nameof(TimeZoneExceptionMsg);
}
