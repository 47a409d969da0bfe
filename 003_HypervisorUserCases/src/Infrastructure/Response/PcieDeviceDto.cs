using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// A PCIe device, or a group of them in Children. A device exists and may be passed through
/// unless told otherwise.
/// </summary>
public class PcieDeviceDto
{
    public string Id { get; set; }

    public string Key { get; set; }

    public string? Name { get; set; }

    public string? Path { get; set; }

    public string? Description { get; set; }

    public PcieDeviceType DeviceType { get; set; }

    public int IommuGroupNum { get; set; }

    public bool IsPassthrough { get; set; }

    public bool CanPassthrough { get; set; } = true;

    public bool Exists { get; set; } = true;

    public bool IsInternal { get; set; }

    public bool HasChild { get; set; }

    public List<PcieDeviceDto> Children { get; set; } = [];
}
