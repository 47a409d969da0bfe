/*
 * CPU state from GetStatusAsync: normal, or waiting for a reboot.
 */
namespace Hypervisor.UserCases.Infrastructure.Response;

public enum CpuState
{
    Normal= 0,
    WaitForReboot = 1
}
