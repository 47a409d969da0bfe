/*
 * Service control actions numbered 0 to 4, so a default value means Start.
 */
namespace Hypervisor.Core.Enums;

public enum ServiceManagerType
{
    Start,
    Stop,
    Restart,
    Disable,
    Enable
}
