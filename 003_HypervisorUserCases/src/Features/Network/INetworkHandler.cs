using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.Network;

/// <summary>
/// 网络处理器
/// </summary>
public interface INetworkHandler
{
    /// <summary>
    /// 获取网卡配置
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    Task<ResponseBase<NetworkCardDetailDto>> GetNetworkConfigAsync(string key);

    /// <summary>
    /// 设置网卡配置
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    Task<ResponseBase<BooleanResponseDto>> SetNetworkConfigAsync(NetworkCardDetailDto dto);

    /// <summary>
    /// Takes the same card detail object as SetNetworkConfigAsync. Cores bound here appear as
    /// EtherCAT-bound to the CPU handler, which then blocks clearing real-time on them.
    /// </summary>
    Task<ResponseBase<BooleanResponseDto>> EnableEtherCATAsync(NetworkCardDetailDto dto);

    /// <summary>
    /// 检查IP是否存在
    /// </summary>
    /// <param name="address"></param>
    /// <returns></returns>
    Task<ResponseBase<IpCheckResponseDto>> CheckIpExistsAsync(string address);

    /// <summary>
    /// Returns the list of network cards.
    /// </summary>
    Task<ResponseBase<NetworkCardListDto>> GetNetworkCardListAsync();

    /// <summary>
    /// Reports which CPUs a runtime may use.
    /// </summary>
    Task<ResponseBase<AvailableRuntimeCpuDto>> GetAvailableRuntimeCpuAsync();

    /// <summary>
    /// Returns the bare response model with no typed data payload.
    /// </summary>
    Task<ResponseModelBase> Set200IPAddress();
}
