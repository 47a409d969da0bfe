namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// PCIe devices grouped by IOMMU group.
/// </summary>
public class PcieDeviceResultDto
{
    public List<PcieDeviceDto> PcieDevices { get; set; } = [];
}
