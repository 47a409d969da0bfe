using Hypervisor.UserCases.Features.Mes;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

namespace Hypervisor.UserCases.Features.PcieDevice;

/// <summary>
///  Pci设备处理器
/// </summary>
public interface IPciDeviceHandler
{
    /// <summary>
    /// 获取Pcie设备状态
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<PcieStatusDto>> GetPciStatusAsync();

    /// <summary>
    /// 获取Pcie设备列表
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<PcieDeviceResultDto>> GetPcieDeviceListAsync();


    /// <summary>
    /// 获取内部网卡Pcie设备列表
    /// </summary>
    /// <returns></returns>
    Task<ResponseBase<PcieDeviceResultDto>> GetInternalPcieDeviceListAsync();

    /// <summary>
    /// 设置Pcie设备透传
    /// </summary>
    /// <param name="setPcieDeviceDtos"></param>
    /// <returns></returns>
    Task<ResponseBase<BooleanResponseDto>> SetPcieDevicePassthroughAsync(List<SetPcieDeviceDto> setPcieDeviceDtos);

    /// <summary>
    /// 移除丢失的Pcie设备
    /// </summary>
    /// <param name="setPcieDeviceDtos"></param>
    /// <returns></returns>
    Task<ResponseBase<BooleanResponseDto>> RemoveLostPcieDeviceAsync(List<SetPcieDeviceDto> setPcieDeviceDtos);

    /// <summary>
    /// 警告检查
    /// </summary>
    /// <param name="setPcieDeviceDtos"></param>
    /// <returns></returns>
    Task<ResponseBase<List<int>>> WarningCheck(List<SetPcieDeviceDto> setPcieDeviceDtos);
}
