using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.DualDomain;

/// <summary>
/// 双域处理器
/// </summary>
public interface IDualDomainHandler
{
    /// <summary>
    /// 获取双域信息
    /// 1.获取是否是双域状态
    /// 2.如果是双域状态获取 wind域和rt的桌面内存
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<DualDomainInfoResponseDto>> GetSystemInfo();

    /// <summary>
    /// 桌面操作
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<ResponseBase<BooleanResponseDto>> DesktopOperate(DesktopOperateRequest request);
}
