namespace Hypervisor.Core.LowServices;

/// <summary>
/// 电池服务接口
/// </summary>
public interface IBatteryService
{
    /// <summary>
    /// 获取CMOS电池电压
    /// </summary>
    /// <returns>CMOS电池电压</returns>
    Task<double?> Get();
}
