/*
 * Memory state values: normal, or waiting for a reboot.
 */
namespace Hypervisor.UserCases.Infrastructure.Response;

public enum MemoryState
{
    Normal = 0,
    WaitForReboot=1
}
