namespace Hypervisor.Core.Enums;

/// <summary>
/// Can状态
/// </summary>
public enum CanState
{
    /// <summary>
    /// 禁用
    /// </summary>
    Down = 0,
    
    /// <summary>
    /// 启动
    /// </summary>
    Up
}
