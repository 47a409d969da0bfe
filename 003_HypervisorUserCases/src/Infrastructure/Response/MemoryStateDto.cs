namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Whether a memory change waits for a reboot.
/// </summary>
public class MemoryStateDto
{
    public MemoryState State { get; set; }
}
