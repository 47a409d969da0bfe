/*
 * Wraps every network-card operation as a remote request in the NetWorkCard function group,
 * resolved through the "ADI" keyed call provider, with each method picking its own
 * NetworkCardOffset. Read methods send a key message, or nothing, and map the protobuf reply onto
 * core models. Write methods return the provider's bool result. ConvertStatus and
 * ConvertIpSettingMode translate the protobuf enums for the list and state queries, and both throw
 * on values they do not list. The class keeps no state beyond the provider, so calls can run in
 * any order.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Core.Enums;
using Microsoft.Extensions.DependencyInjection;
using NetworkCardDevice = Hypervisor.Core.Models.NetworkCardDevice;

namespace Hypervisor.Infrastructure.Services;

internal class NetworkService : INetworkService
{
    /// <summary>
    /// GetRequiredKeyedService throws during construction if no IRemoteCallProvider is registered
    /// under the "ADI" key, so every method can use callProvider without a null check.
    /// </summary>
    public NetworkService(IServiceProvider provider)
    {
        callProvider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    private readonly IRemoteCallProvider callProvider;

    public async Task<(bool IsExists, string Key, string Name, string InterfaceName)> CheckIpExistsAsync(string address)
    {
        // The two-type-argument overload sends the input message and returns the decoded reply
        // message.
        var output = await callProvider.Request<Protos.Devices.NetworkCard.CheckIpExistsInput,
            Protos.Devices.NetworkCard.CheckIpExistsOutput>(Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.CheckIpExists,
            new Protos.Devices.NetworkCard.CheckIpExistsInput { IpAddress = address });

        // The reply's IsExits, NickName and InterfaceName fields become the tuple's IsExists, Name
        // and InterfaceName elements.
        return (output.IsExits, output.Key, output.NickName, output.InterfaceName);
    }

    public Task<bool> DisabledEtherCATAsync(string key)
    {
        // The single-type-argument overload only sends the input, and its bool result is returned
        // unchanged as the success flag.
        return callProvider.Request<Protos.Devices.NetworkCard.DisableEtherCATInput>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.DisableEtherCat,
            new Protos.Devices.NetworkCard.DisableEtherCATInput { Key = key });
    }

    public Task<bool> DisabledNetworkCardAsync(string key)
    {
        return callProvider.Request<Protos.Devices.NetworkCard.DisableNetworkCardInput>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.DisableNetworkCard,
            new Protos.Devices.NetworkCard.DisableNetworkCardInput { Key = key });
    }

    public Task<bool> EnableEtherCATAsync(string key, int bindCpuId)
    {
        // bindCpuId is passed through as BindCpu without any range check.
        return callProvider.Request<Protos.Devices.NetworkCard.EnableEtherCATInput>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.EnableEtherCat,
            new Protos.Devices.NetworkCard.EnableEtherCATInput { Key = key, BindCpu = bindCpuId });
    }

    public async Task<List<Core.Network.Services.DefaultNetworkConfig>> GetDefaultNetworkConfigsAsync()
    {
        // This overload takes only the reply type and sends no input message, because the default
        // config list needs no key.
        var output = await callProvider
            .Request<Protos.Devices.NetworkCard.DefaultNetwrokConfigListOutput>(
                Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
                Protos.AdiOffset.NetworkCardOffset.GetDefaultNetworkCardConfigList);

        // Protobuf's Passthrought maps to Sriov, and the card's NickName fills Name on the config,
        // on every IP address and on the EtherCAT config. InterfaceName becomes DisplayName.
        return output.DefaultNetworkCardConfigList.Select(s => new Core.Network.Services.DefaultNetworkConfig
        {
            Key = s.Key,
            Fixed = s?.Fixed ?? false,
            Sriov = s?.Passthrought ?? false,
            DHCP = s.DHCP,
            Gateway = s?.Gateway ?? "",
            IpAddressList = s?.IPV4AddressInfoList.ToList()
                .Select(i => new IpAddress { Address = i.Address, Name = s.NickName, Netmask = i.Netmask })
                .ToList() ?? new(),
            Name = s?.NickName ?? "",
            DisplayName = s.InterfaceName,
            EthercatConfig = s?.EtherCAT != null
                ? new EthercatConfig { Bind = s.EtherCAT.Bind, Status = s.EtherCAT.Status, Name = s.NickName }
                : null,
            DevicePath = s.DevicePath
        }).ToList();
    }

    public async Task<List<string>> GetDnsAsync(string key)
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.GetDNSInput,
                Protos.Devices.NetworkCard.GetDNSOutput>(
                Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
                Protos.AdiOffset.NetworkCardOffset.GetDnslist,
                new Protos.Devices.NetworkCard.GetDNSInput { Key = key });

        // The repeated DNS field is copied into a new List, so callers can change it without
        // touching the reply message.
        return output.DNSAddressList.ToList();
    }

    public async Task<string> GetGatewayAsync(string key)
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.GetGatewayInput,
                Protos.Devices.NetworkCard.GetGatewayOutput>(
                Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
                Protos.AdiOffset.NetworkCardOffset.GetGateway,
                new Protos.Devices.NetworkCard.GetGatewayInput { Key = key });

        return output.GatewayAddress;
    }

    public async Task<List<IpAddress>> GetIpAddressListAsync(string key)
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.GetIPV4AddressListInput,
                Protos.Devices.NetworkCard.GetIPV4AddressListOutput>(
                Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
                Protos.AdiOffset.NetworkCardOffset.GetIpv4Address,
                new Protos.Devices.NetworkCard.GetIPV4AddressListInput { Key = key });

        // Only Address and Netmask are filled here. Name stays unset, unlike the addresses built
        // in GetDefaultNetworkConfigsAsync.
        return output.AddressList.Select(s => new IpAddress
        {
            Address = s.Address,
            Netmask = s.Netmask
        }).ToList();
    }

    public async Task<List<NetworkCardDevice>> GetNetworkCardListAsync()
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.GetNetworkCardListOutput>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.GetNetworkCardList);

        // ConvertStatus or ConvertIpSettingMode throws on any enum value it does not list, and
        // then the whole list request faults instead of skipping that card.
        return output.NetworkCardList.Select(s => new NetworkCardDevice
        {
            Name = s.NickName,
            InterfaceName = s.InterfaceName,
            Key = s.Key,
            MAC = s.MacAddress,
            NetworkCardStatus = ConvertStatus(s.NetworkCardDeviceState),
            DevicePath = s.DevicePath,
            IpSettingMode = ConvertIpSettingMode(s.NetworkCardMode),
            IsInternalDevice = s.DeviceType == Protos.Devices.Common.DeviceType.BuiltIn
        }).ToList();
    }

    public async Task<NetworkCardStatus> GetNetworkCardStateAsync(string key)
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.GetNetworkCardStateInput,
                Protos.Devices.NetworkCard.GetNetworkCardStateOutput>(
                Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
                Protos.AdiOffset.NetworkCardOffset.GetNetworkCardState,
                new Protos.Devices.NetworkCard.GetNetworkCardStateInput { Key = key });

        return ConvertStatus(output.NetworkCardDeviceState);
    }

    /// <summary>
    /// Maps each listed protobuf device state one to one. Any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public NetworkCardStatus ConvertStatus(Protos.Devices.NetworkCard.NetworkCardDeviceState state)
    {
        return state switch
        {
            Protos.Devices.NetworkCard.NetworkCardDeviceState.NoCarrier => NetworkCardStatus.NoCarrier,
            Protos.Devices.NetworkCard.NetworkCardDeviceState.Normal => NetworkCardStatus.Normal,
            Protos.Devices.NetworkCard.NetworkCardDeviceState.Looking => NetworkCardStatus.Looking,
            Protos.Devices.NetworkCard.NetworkCardDeviceState.Abnormal => NetworkCardStatus.Abnormal,
            Protos.Devices.NetworkCard.NetworkCardDeviceState.PassthroughState => NetworkCardStatus.PassthroughState,
            Protos.Devices.NetworkCard.NetworkCardDeviceState.EtherCatstate => NetworkCardStatus.EtherCATState,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Auto becomes Dhcp and Manual becomes Static. Any unlisted mode throws, while
    /// SetNetworkConfigAsync maps the other way without throwing.
    /// </summary>
    public IpSettingMode ConvertIpSettingMode(Protos.Devices.NetworkCard.NetworkCardMode mode)
    {
        return mode switch
        {
            Protos.Devices.NetworkCard.NetworkCardMode.Disable => IpSettingMode.Disable,
            Protos.Devices.NetworkCard.NetworkCardMode.Auto => IpSettingMode.Dhcp,
            Protos.Devices.NetworkCard.NetworkCardMode.Manual => IpSettingMode.Static,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    public async Task<List<Router>> GetRouteListAsync(string key)
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.GetRouteInput,
                Protos.Devices.NetworkCard.GetRouteOutput>(
                Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
                Protos.AdiOffset.NetworkCardOffset.GetRoute,
                new Protos.Devices.NetworkCard.GetRouteInput { Key = key });

        // Protobuf Gateway and Netmask map to the model's GateWay and NetMask, and Point is copied
        // unchanged.
        return output.RouteInfoList.Select(s => new Router
        {
            Address = s.Address,
            GateWay = s.Gateway,
            NetMask = s.Netmask,
            Point = s.Point
        }).ToList();
    }

    public Task<bool> SetNetworkCardDHCPAsync(string key)
    {
        return callProvider.Request<Protos.Devices.NetworkCard.SetNetworkCardDHCPInput>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.SetDhcp,
            new Protos.Devices.NetworkCard.SetNetworkCardDHCPInput { Key = key });
    }

    /// <summary>
    /// Copies the gateway, addresses, DNS list and routes from config.Ipv4Config into one
    /// SetNetworkCardConfig message, then sends it with the SetNetworkConfig offset. The generated
    /// protobuf setters and RepeatedField.AddRange reject null values, so Gateway, Dns and the
    /// string fields inside each entry must be non-null.
    /// </summary>
    public Task<bool> SetNetworkConfigAsync(NetworkCardConfig config)
    {
        var input = new Protos.Devices.NetworkCard.SetNetworkCardConfig
        {
            Key = config.Key,
            GatewayAddress = config.Ipv4Config.Gateway
        };

        input.IPV4AddressInfoList.AddRange(config.Ipv4Config.Addresses.Select(s =>
            new Protos.Devices.NetworkCard.IPV4AddressInfo
            {
                Address = s.Address,
                Netmask = s.Netmask
            }).ToList());

        input.DNSAddressList.AddRange(config.Ipv4Config.Dns);

        input.RouteInfoList.AddRange(config.Ipv4Config.Routers.Select(s =>
            new Protos.Devices.NetworkCard.RouteInfo
            {
                Address = s.Address,
                Gateway = s.GateWay,
                Netmask = s.NetMask,
                Point = s.Point
            }).ToList());

        // Translates the core mode into the protobuf mode, the reverse of ConvertIpSettingMode.
        switch (config.Ipv4Config.Mode)
        {
            case IpSettingMode.Dhcp:
                input.NetworkCardMode = Protos.Devices.NetworkCard.NetworkCardMode.Auto;
                break;
            case IpSettingMode.Static:
                input.NetworkCardMode = Protos.Devices.NetworkCard.NetworkCardMode.Manual;
                break;
            case IpSettingMode.Disable:
                input.NetworkCardMode = Protos.Devices.NetworkCard.NetworkCardMode.Disable;
                break;
            // Unlike ConvertIpSettingMode, an unlisted mode does not throw here. It falls back to
            // Auto, the same as Dhcp.
            default:
                input.NetworkCardMode = Protos.Devices.NetworkCard.NetworkCardMode.Auto;
                break;
        }

        return callProvider.Request<Protos.Devices.NetworkCard.SetNetworkCardConfig>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.SetNetworkConfig,
            input);
    }

    public async Task<List<(string Key, int BindCpuId)>> GetEtherCatInfoListAsync()
    {
        var output = await callProvider.Request<Protos.Devices.NetworkCard.EtherCAtListOutput>(
            Protos.AdiIdGroups.FunctionCollention.NetWorkCard,
            Protos.AdiOffset.NetworkCardOffset.GetEtherCatinfoList);

        // Each reply entry becomes a (Key, BindCpu) tuple, in the order the remote side returned
        // them.
        return output.EtherCATInfoList.Select(s => (s.Key, s.BindCpu)).ToList();
    }
}
