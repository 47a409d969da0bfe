/*
 * Default settings for one network card: key, names, the Sriov, Fixed and DHCP flags, device path,
 * gateway and an optional EtherCAT config. IpAddressList starts as an empty list instead of null,
 * so callers can add addresses to it directly.
 */
using MetaHypervisor.Core.Entities;

namespace Hypervisor.Core.Network.Services
{
    public class DefaultNetworkConfig
    {
        public string Key { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string DisplayName { get; set; } = string.Empty;
        public bool Sriov { get; set; }
        public bool Fixed { get; set; }
        public EthercatConfig? EthercatConfig { get; set; }
        public bool DHCP { get; set; }
        public string? DevicePath { get; set; }
        public List<MetaHypervisor.Core.Entities.IpAddress> IpAddressList { get; set; } = new List<MetaHypervisor.Core.Entities.IpAddress>();
        public string Gateway { get; set; } = string.Empty;
    }
}
