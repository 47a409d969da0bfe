/*
 * System power actions; Undefine is 0 and so the default.
 */
namespace Hypervisor.Core.Enums;

/// <summary>
/// 系统控制类型
/// </summary>
public enum SystemControlType
{
    Undefine,
    Shutdown,
    Reboot,
    Sleep,
    Hibernate
}
