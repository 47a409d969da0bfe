namespace Hypervisor.Core.Enums;

/// <summary>
/// PCIE设备类型
/// </summary>
public enum PcieDeviceType
{
    /// <summary>
    /// 未知
    /// </summary>
    Unknown,

    /// <summary>
    /// 网络
    /// </summary>
    NetworkCard,

    /// <summary>
    /// 显示卡
    /// </summary>
    DisplayCard
}
