namespace Hypervisor.Core.Enums;

/// <summary>
/// 当前启动系统所属虚拟机类型
/// </summary>
public enum SystemVirtualType
{
    /// <summary>
    /// Numbered from 0: OneVirtual is the default.
    /// </summary>
    OneVirtual,
    TwoVirtual
}
