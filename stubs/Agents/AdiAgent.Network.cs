// Stand-in for the ADI agent's network card functions: the cards are this machine's interfaces (loopback left
// out), read once; their IPv4 configuration, enable state and EtherCAT binding are then kept in memory, and every
// change is pushed on NetWorkCard/NetworkMonitor. The default configurations are the cards as read, except that the
// first card keeps the device's fixed factory address 192.168.1.200/24.
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Protos.Devices.NetworkCard;
using DeviceType = Protos.Devices.Common.DeviceType;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private sealed class NetCard
    {
        public required NetworkCardInfo Info { get; init; }
        public string Gateway { get; set; } = "";
        public List<IPV4AddressInfo> Addresses { get; set; } = new();
        public List<string> Dns { get; set; } = new();
        public List<RouteInfo> Routes { get; set; } = new();
        public int? EtherCatCpu { get; set; }
    }

    // Read in the field initializer, before the [Handlers] methods run, so the PCIe list can name the cards.
    private readonly Dictionary<string, NetCard> _netCards = NetworkInterface.GetAllNetworkInterfaces()
        .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback).Select(NetReadCard).ToDictionary(c => c.Info.Key);

    private readonly List<DefaultNetworkCardConfig> _netDefaults = new();

    [Handlers]
    private void NetworkHandlers()
    {
        foreach (var card in _netCards.Values)
        {
            var config = new DefaultNetworkCardConfig
            {
                Key = card.Info.Key, NickName = card.Info.NickName, InterfaceName = card.Info.InterfaceName,
                DevicePath = card.Info.DevicePath, DHCP = card.Info.NetworkCardMode == NetworkCardMode.Auto,
                Gateway = card.Gateway,
            };
            config.IPV4AddressInfoList.AddRange(card.Addresses.Select(a => a.Clone()));
            if (_netDefaults.Count == 0)
            {
                config.Fixed = true;
                config.DHCP = false;
                config.Gateway = "";
                config.IPV4AddressInfoList.Clear();
                config.IPV4AddressInfoList.Add(new IPV4AddressInfo { Address = "192.168.1.200", Netmask = "255.255.255.0" });
            }
            _netDefaults.Add(config);
        }

        On(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.GetNetworkCardList, () =>
        {
            var output = new GetNetworkCardListOutput();
            lock (_netCards)
            {
                output.NetworkCardList.AddRange(_netCards.Values.Select(c => NetInfo(c)));
            }
            return output;
        });
        On(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.GetDefaultNetworkCardConfigList, () =>
        {
            var output = new DefaultNetwrokConfigListOutput();
            output.DefaultNetworkCardConfigList.AddRange(_netDefaults);
            return output;
        });
        On<GetNetworkCardStateInput, GetNetworkCardStateOutput>(AdiIdGroups.FunctionCollention.NetWorkCard,
            AdiOffset.NetworkCardOffset.GetNetworkCardState,
            i => NetRead(i.Key, c => new GetNetworkCardStateOutput { NetworkCardDeviceState = NetInfo(c).NetworkCardDeviceState }));
        On<GetIPV4AddressListInput, GetIPV4AddressListOutput>(AdiIdGroups.FunctionCollention.NetWorkCard,
            AdiOffset.NetworkCardOffset.GetIpv4Address, i => NetRead(i.Key, c =>
            {
                var output = new GetIPV4AddressListOutput();
                output.AddressList.AddRange(c.Addresses);
                return output;
            }));
        On<GetGatewayInput, GetGatewayOutput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.GetGateway,
            i => NetRead(i.Key, c => new GetGatewayOutput { GatewayAddress = c.Gateway }));
        On<GetDNSInput, GetDNSOutput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.GetDnslist, i => NetRead(i.Key, c =>
        {
            var output = new GetDNSOutput();
            output.DNSAddressList.AddRange(c.Dns);
            return output;
        }));
        On<GetRouteInput, GetRouteOutput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.GetRoute, i => NetRead(i.Key, c =>
        {
            var output = new GetRouteOutput();
            output.RouteInfoList.AddRange(c.Routes);
            return output;
        }));
        On<EtherCAtListOutput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.GetEtherCatinfoList, () =>
        {
            var output = new EtherCAtListOutput();
            lock (_netCards)
            {
                output.EtherCATInfoList.AddRange(_netCards.Values.Where(c => c.EtherCatCpu != null)
                    .Select(c => new EtherCATInfo { Key = c.Info.Key, BindCpu = c.EtherCatCpu!.Value }));
            }
            return output;
        });
        On<CheckIpExistsInput, CheckIpExistsOutput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.CheckIpExists, i =>
        {
            lock (_netCards)
            {
                var card = _netCards.Values.FirstOrDefault(c => c.Info.NetworkCardMode != NetworkCardMode.Disable
                                                                && c.Addresses.Any(a => a.Address == i.IpAddress));
                return card == null
                    ? new CheckIpExistsOutput()
                    : new CheckIpExistsOutput
                    {
                        IsExits = true, Key = card.Info.Key, NickName = card.Info.NickName,
                        InterfaceName = card.Info.InterfaceName,
                    };
            }
        });

        OnBool<SetNetworkCardConfig>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.SetNetworkConfig, i => NetChange(i.Key, c =>
        {
            c.Info.NetworkCardMode = i.NetworkCardMode;
            c.Gateway = i.GatewayAddress;
            c.Addresses = i.IPV4AddressInfoList.ToList();
            c.Dns = i.DNSAddressList.ToList();
            c.Routes = i.RouteInfoList.ToList();
            return true;
        }));
        OnBool<SetNetworkCardDHCPInput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.SetDhcp, i => NetChange(i.Key, c =>
        {
            c.Info.NetworkCardMode = NetworkCardMode.Auto;
            return true;
        }));
        OnBool<DisableNetworkCardInput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.DisableNetworkCard,
            i => NetChange(i.Key, c =>
            {
                c.Info.NetworkCardMode = NetworkCardMode.Disable;
                return true;
            }));
        OnBool<EnableEtherCATInput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.EnableEtherCat, i => NetChange(i.Key, c =>
        {
            // The agent decides whether the CPU index is valid: it must be one of this machine's cores.
            if (i.BindCpu < 0 || i.BindCpu >= Environment.ProcessorCount)
            {
                return false;
            }
            c.EtherCatCpu = i.BindCpu;
            return true;
        }));
        OnBool<DisableEtherCATInput>(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.DisableEtherCat, i => NetChange(i.Key, c =>
        {
            c.EtherCatCpu = null;
            return true;
        }));
    }

    private static NetCard NetReadCard(NetworkInterface nic)
    {
        var ipv4 = nic.GetIPProperties();
        var addresses = ipv4.UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
            .Select(a => new IPV4AddressInfo { Address = a.Address.ToString(), Netmask = a.IPv4Mask.ToString() }).ToList();
        // The PCI address of the card where it has one (sysfs), so the PCIe list can name the same device.
        var device = new DirectoryInfo($"/sys/class/net/{nic.Name}/device");
        var path = device.Exists ? Path.GetFileName(device.ResolveLinkTarget(true)?.FullName ?? device.FullName) : "";
        return new NetCard
        {
            Info = new NetworkCardInfo
            {
                Key = nic.Id, NickName = nic.Name, InterfaceName = nic.Description, DevicePath = path,
                MacAddress = string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2"))),
                NetworkCardMode = addresses.Count > 0 ? NetworkCardMode.Manual : NetworkCardMode.Auto,
                NetworkCardDeviceState = nic.OperationalStatus == OperationalStatus.Up
                    ? NetworkCardDeviceState.Normal : NetworkCardDeviceState.NoCarrier,
                DeviceType = path.StartsWith("0000:00:") ? DeviceType.BuiltIn : DeviceType.Expand,
            },
            Addresses = addresses,
            Gateway = ipv4.GatewayAddresses.FirstOrDefault(g => g.Address.AddressFamily == AddressFamily.InterNetwork)
                ?.Address.ToString() ?? "",
            Dns = ipv4.DnsAddresses.Where(a => a.AddressFamily == AddressFamily.InterNetwork).Select(a => a.ToString()).ToList(),
        };
    }

    /// <summary>The card as listed: its state follows from passthrough, EtherCAT, and being disabled.</summary>
    private NetworkCardInfo NetInfo(NetCard card)
    {
        var info = card.Info.Clone();
        if (PcieIsPassthrough(card.Info.DevicePath))
        {
            info.NetworkCardDeviceState = NetworkCardDeviceState.PassthroughState;
        }
        else if (card.EtherCatCpu != null)
        {
            info.NetworkCardDeviceState = NetworkCardDeviceState.EtherCatstate;
        }
        else if (card.Info.NetworkCardMode == NetworkCardMode.Disable)
        {
            info.NetworkCardDeviceState = NetworkCardDeviceState.Looking;
        }
        return info;
    }

    private T NetRead<T>(string key, Func<NetCard, T> read)
    {
        lock (_netCards)
        {
            return _netCards.TryGetValue(key, out var card) ? read(card) : throw new KeyNotFoundException(key);
        }
    }

    /// <summary>Changes the card; a change that took is pushed on NetworkMonitor.</summary>
    private bool NetChange(string key, Func<NetCard, bool> change)
    {
        bool changed;
        lock (_netCards)
        {
            changed = _netCards.TryGetValue(key, out var card) && change(card);
        }
        if (changed)
        {
            Push(AdiIdGroups.FunctionCollention.NetWorkCard, AdiOffset.NetworkCardOffset.NetworkMonitor,
                new NetworkMonitorOutput { ChangeState = NetworkCardChangeState.ChangeState });
        }
        return changed;
    }
}
