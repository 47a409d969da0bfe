/*
 * PCIe device states: normal, abnormal or waiting for a reboot.
 */
namespace Hypervisor.UserCases.Infrastructure.Response;

public enum PcieState
{
    Normal = 0,
    Abnormal=1,
    WaitForReboot=2
}
