using MetaHypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The settings of one network card, read and written by the card detail screen.
/// </summary>
public class NetworkCardDetailDto
{
    public string Key { get; set; }

    public string DisplayName { get; set; }

    public IpSettingMode IpSettingMode { get; set; }

    public string? IpAddress { get; set; }

    public string Gateway { get; set; }

    public List<IpAddressDto> IpAddressList { get; set; } = [];

    public List<string> DnsList { get; set; } = [];

    public List<RouterDto> RouterList { get; set; } = [];

    public bool EthercatEnable { get; set; }

    public int CpuNumber { get; set; }
}
