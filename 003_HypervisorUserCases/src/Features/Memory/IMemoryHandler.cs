using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Memory;

/// <summary>
/// 内存处理器
/// </summary>
public interface IMemoryHandler
{
    /// <summary>
    /// 设置内存大小
    /// </summary>
    /// <param name="size"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> SetRealDomainMemorySizeAsync(int size);

    /// <summary>
    /// 初始化配置
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<BoolValueObject>> InitConfigAsync();

    /// <summary>
    /// 是否等待重启
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<MemoryStateDto>> IsWaitRebootAsync();

    /// <summary>
    /// 获取信息
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<MemoryInfoDto>> GetInfoAsync();
}
