namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Whether a PCIe change waits for a reboot or a device is lost.
/// </summary>
public class PcieStatusDto
{
    public PcieState State { get; set; }
}
