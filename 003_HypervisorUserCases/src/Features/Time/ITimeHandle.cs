using Hypervisor.Core.Enums;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Time;

/// <summary>
/// 时间处理器
/// </summary>
public interface ITimeHandle
{
    /// <summary>
    /// 获取时区列表
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<TimeZonesDto>> GetTimeZoneListAsync();

    /// <summary>
    /// 获取系统时间
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<SystemTimeDto>> GetSystemTimeAsync();

    /// <summary>
    /// 设置系统NTP
    /// </summary>
    /// <param name="ntpDto"></param>
    /// <returns></returns>
    Task<ResponseBase<NtpDto>> SetSystemNtpAsync(SetNtpDto ntpDto);

    /// <summary>
    /// 设置系统时间
    /// </summary>
    /// <param name="timeDto"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolResponseDto>> SetSystemTimeAsync(TimeDto timeDto);
}
