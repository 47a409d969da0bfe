namespace Hypervisor.Core.Enums;

/// <summary>
/// 设备类型
/// </summary>
public enum DeviceType
{
    /// <summary>
    /// 内置设备
    /// </summary>
    BuiltIn,

    /// <summary>
    /// 外置设备
    /// </summary>
    Expand,
}
