using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Cpu;

/// <summary>
/// CPU处理器
/// </summary>
public interface ICpuHandler
{
    /// <summary>
    /// 设置CPU核是否为实时核
    /// </summary>
    /// <param name="dtos"></param>
    /// <returns></returns>
    Task<ResponseBase<BoolResponseDto>> SetRealCoreAsync(List<CpuGrupRequestDto> dtos);

    /// <summary>
    /// 获取CPU信息列表
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<CpuBaseInfoDto>> GetCpuInfoAsync();

    /// <summary>
    /// 获取CPU状态
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<CpuStateDto>> GetStatusAsync();
}
