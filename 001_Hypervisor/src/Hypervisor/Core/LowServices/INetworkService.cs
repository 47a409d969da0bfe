using Hypervisor.Core.Models;
using MetaHypervisor.Core.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hypervisor.Core.LowServices
{
    public interface INetworkService
    {
        Task<List<Network.Services.DefaultNetworkConfig>> GetDefaultNetworkConfigsAsync();
        Task<List<NetworkCardDevice>> GetNetworkCardListAsync();
        Task<bool> SetNetworkConfigAsync(NetworkCardConfig config);
        /// <summary>
        /// The bound CPU id should be a valid core; the card key matches keys from
        /// GetNetworkCardListAsync.
        /// </summary>
        Task<bool> EnableEtherCATAsync(string key, int bindCpuId);
        Task<bool> DisabledEtherCATAsync(string key);
        Task<bool> SetNetworkCardDHCPAsync(string key);
        Task<bool> DisabledNetworkCardAsync(string key);
        /// <summary>
        /// Reports whether the address is already in use, plus the key, name and interface name of
        /// the card that holds it.
        /// </summary>
        Task<(bool IsExists, string Key, string Name, string InterfaceName)> CheckIpExistsAsync(string address);
        Task<NetworkCardStatus> GetNetworkCardStateAsync(string key);
        Task<List<IpAddress>> GetIpAddressListAsync(string key);
        Task<List<string>> GetDnsAsync(string key);
        Task<List<Router>> GetRouteListAsync(string key);
        Task<string> GetGatewayAsync(string key);
        /// <summary>
        /// Each EtherCAT card key is paired with the CPU it is bound to.
        /// </summary>
        Task<List<(string Key, int BindCpuId)>> GetEtherCatInfoListAsync();
    }
}
