namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Whether a CPU change waits for a reboot.
/// </summary>
public class CpuStateDto
{
    public CpuState State { get; set; }
}
