namespace Hypervisor.Core.Enums;

/// <summary>
/// 修改标识
/// </summary>
public enum WaitRestartStatus
{
    /// <summary>
    /// pcie导致的重启
    /// </summary>
    PCIEStatusUpdate,
    
    /// <summary>
    /// 真实内存修改导致的重启
    /// </summary>
    RealMenoryUpdate,
    
    /// <summary>
    /// 移除丢失PCIE设备导致的重启
    /// </summary>
    PCIEDeviceLose,

    /// <summary>
    /// 垂直扩展导致的重启
    /// </summary>
    CpuModify,
    
    /// <summary>
    /// cpu隔离
    /// </summary>
    CpuIsolate,
}
