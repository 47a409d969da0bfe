/*
 * Policy choices 0 to 3, with Policy_None as the default value.
 */
namespace Hypervisor.Core.Enums;

public enum Policy
{
    Policy_None = 0,
    Policy_All,
    Policy_Y,
    Policy_N
}
