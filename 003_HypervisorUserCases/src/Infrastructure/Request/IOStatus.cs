/*
 * IO mode values exchanged by the IO handler: default or high.
 */
namespace Hypervisor.UserCases.Infrastructure.Request;

public enum IOStatus
{
    Default=0,
    High=1
}
