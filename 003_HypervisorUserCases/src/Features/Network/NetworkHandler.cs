using AutoMapper;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Managers;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using MetaHypervisor.Core;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Core.Enums;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SdNetworkCardStatus = Hypervisor.Core.Models.NetworkCardStatus;

namespace Hypervisor.UserCases.Features.Network;

public class NetworkHandler : INetworkHandler
{
    private readonly IHypervisorDbContext _dbContext;
    private readonly IMapper _mapper;
    private readonly NetworkServiceManager _serviceManager;
    private readonly INetworkService _service;
    private readonly CpuServiceManager _cpuServiceManager;
    private readonly PcieDeviceServiceManager _pcieDeviceServiceManager;
    public NetworkHandler(IHypervisorDbContext dbContext, IMapper mapper, NetworkServiceManager serviceManager,
        INetworkService service, CpuServiceManager cpuServiceManager, PcieDeviceServiceManager pcieDeviceServiceManager)
    {
        _dbContext = dbContext;
        _mapper = mapper;
        _serviceManager = serviceManager;
        _service = service;
        _cpuServiceManager = cpuServiceManager;
        _pcieDeviceServiceManager = pcieDeviceServiceManager;
    }

    /// <summary>
    /// 获取IP配置
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<NetworkCardDetailDto>> GetNetworkConfigAsync(string key)
    {
        // Loads the full card list and takes the first card whose Key matches exactly; an unknown
        // key finds nothing and raises the business exception below.
        var networkCardDevice = (await _service.GetNetworkCardListAsync()).FirstOrDefault(s => s.Key == key);
        if (networkCardDevice == null)
        {
            throw new BusinessExctption("网卡设备不存在");
        }
        // Uses the same builder as GetNetworkCardListAsync, so the single-card view and the list
        // report status the same way.
        var networkCardConfig = await GetNetworkCardConfigAsync(networkCardDevice);
        var data = _mapper.Map<NetworkCardDetailDto>(networkCardConfig);
        return new ResponseBase<NetworkCardDetailDto> { Data = data };
    }

    /// <summary>
    /// Builds one card's view. The order of checks decides the result: PCIe passthrough wins over
    /// any reported status, any non-Normal status returns after status mapping with no IP data, and
    /// only Normal cards get gateway, addresses, DNS and routes.
    /// </summary>
    private async Task<NetworkCardConfig> GetNetworkCardConfigAsync(Core.Models.NetworkCardDevice device)
    {
        var result = new NetworkCardConfig
        {
            Name = device.Name,
            Key = device.Key,
            DisplayName = device.InterfaceName,
            MacAddress = device.MAC,
            IsInternalDevice = device.IsInternalDevice
        };
        // Set before any early return, so passthrough and abnormal cards still carry the device's
        // IP setting mode.
        result.Ipv4Config.Mode = device.IpSettingMode;
        // A passed-through card is reported as Passthrough even when the device's own status says
        // Normal.
        var isPassthrough = await _pcieDeviceServiceManager.IsMachinePcieDevicePassthrough(result.Key);
        if (isPassthrough)
        {
            result.Status = NetworkCardState.Passthrough;
            return result;
        }

        if (device.NetworkCardStatus != SdNetworkCardStatus.Normal)
        {
            switch (device.NetworkCardStatus)
            {
                case SdNetworkCardStatus.Abnormal:
                    result.Status = NetworkCardState.Abnormal;
                    break;
                case SdNetworkCardStatus.Looking:
                    result.Status = NetworkCardState.Looking;
                    break;
                case SdNetworkCardStatus.NoCarrier:
                    result.Status = NetworkCardState.NoCarrier;
                    break;
                case SdNetworkCardStatus.PassthroughState:
                    result.Status = NetworkCardState.Passthrough;
                    break;
                case SdNetworkCardStatus.EtherCATState:
                    result.Status = NetworkCardState.EtherCat;
                    var etherCatInfos = await _service.GetEtherCatInfoListAsync();
                    // EtherCAT
                    var info = etherCatInfos.FirstOrDefault(s => s.Key == device.Key);
                    // An entry with a null Key and a BindCpuId of 0 leaves the binding unset;
                    // otherwise its CPU is recorded, e.g. BindCpuId 3 calls SetEtherCAT(3).
                    if (info.Key != null || info.BindCpuId != 0)
                    {
                        result.SetEtherCAT(info.BindCpuId);
                    }

                    break;
                default:
                    // Any status value not handled above throws instead of returning a config
                    // without a status.
                    throw new ArgumentOutOfRangeException("NetworkCardStatus");
            }

            return result;
        }

        // 如果没插光纤直接获取IP配置
        var ipInfo = await _serviceManager.GetNetworkCardInfoAsync(device.Key); // (address, dns, gateway, route)
        // Route tuples keep the order address, netmask, gateway, point, the same layout
        // RouteDtoToRouteList builds for saving.
        result.SetGateway(ipInfo.gateway)
                                 .SetIPV4Address(ipInfo.ipAddresses.Select(s => (s.Address, s.Netmask)).ToList())
                                 .SetDNS(ipInfo.dns)
                                 .SetRoute(ipInfo.route.Select(s => ((s.Address, s.NetMask, s.GateWay, s.Point))).ToList());
        // Reached only after the IP query returned; if GetNetworkCardInfoAsync throws, no config
        // is produced for this card.
        result.Status = NetworkCardState.Normal;
        return result;
    }

    /// <summary>
    /// 将指定网卡设为EtherCat网口
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<BooleanResponseDto>> EnableEtherCATAsync(NetworkCardDetailDto dto)
    {
        // Rejects only an exact key-and-CPU match; a card bound to CPU 2 and requested for CPU 3
        // passes this check and goes to the manager.
        var alreadyBound = (await _service.GetEtherCatInfoListAsync()).Any(s => dto.Key == s.Key && dto.CpuNumber == s.BindCpuId);
        if (alreadyBound == true)
        {
            throw new BusinessExctption($"网卡设备{dto.DisplayName}已在cpu{dto.CpuNumber}上设置EtherCAT");
        }
        // The manager's boolean is returned as IsSucceed, so a failed bind shows up in the data
        // rather than as an exception.
        var resultCode = await _serviceManager.EnableEtherCATAsync(dto.Key, dto.CpuNumber);
        var data = new BooleanResponseDto
        {
            IsSucceed = resultCode
        };
        return new ResponseBase<BooleanResponseDto> { Data = data };
    }

    /// <summary>
    /// 网口配置的编辑保存
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<BooleanResponseDto>> SetNetworkConfigAsync(NetworkCardDetailDto dto)
    {
        // Only Key identifies the card for the save; the descriptive fields are left empty because
        // the write uses none of them here.
        var networkCardConfig = new NetworkCardConfig
        {
            Name = "",
            Key = dto.Key,
            DisplayName = "",
            MacAddress = ""
        };
        // DisableEtherCAT comes last in the chain, so every IP save sends a config with EtherCAT
        // turned off for that card.
        networkCardConfig.SetGateway(dto.Gateway)
                                    .SetIPV4Address(IpAddressDtoToIPAddressList(dto.IpAddressList))
                                    .SetDNS(dto.DnsList)
                                    .SetRoute(RouteDtoToRouteList(dto.RouterList))
                                    .SetIpSettingMode(dto.IpSettingMode)
                                    .DisableEtherCAT();

        var result = await _serviceManager.SetNetworkConfigAsync(networkCardConfig);
        var data = new BooleanResponseDto
        {
            IsSucceed = result
        };

        return new ResponseBase<BooleanResponseDto> { Data = data };
    }

    private List<(string, string)> IpAddressDtoToIPAddressList(List<IpAddressDto> dto)
    {
        // ConvertAll is an instance call, so a null IpAddressList makes SetNetworkConfigAsync fail
        // with a NullReferenceException.
        return dto.ConvertAll(s => ((s.Address, s.Netmask)));
    }

    private List<(string network, string netMask, string gateWay, int point)> RouteDtoToRouteList(List<RouterDto> dto)
    {
        // Same as above for a null RouterList; each route keeps address, netmask, gateway, point
        // order.
        return dto.ConvertAll(s => ((s.Address, s.NetMask, s.GateWay, s.Point)));
    }

    /// <summary>
    /// 检查设备的IP地址是否已存在
    /// </summary>
    public async Task<ResponseBase<IpCheckResponseDto>> CheckIpExistsAsync(string address)
    {
        // The interface name is passed on only when the address exists; otherwise NetworkCardName
        // is an empty string.
        var checkResult = await _service.CheckIpExistsAsync(address);
        return new ResponseBase<IpCheckResponseDto>
        {
            Code = 0,
            Message = string.Empty,
            Data = new IpCheckResponseDto
            {
                IsExists = checkResult.IsExists,
                NetworkCardName = checkResult.IsExists ? checkResult.InterfaceName : string.Empty,
            }
        };
    }

    /// <summary>
    /// 获取当前机器的网卡列表
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<NetworkCardListDto>> GetNetworkCardListAsync()
    {
        var list = await _service.GetNetworkCardListAsync();
        var networkCardConfigList = new List<NetworkCardConfig>();
        foreach (var item in list)
        {
            // Only internal cards without a name are hidden; an external card is listed even when
            // its name is blank.
            if (item.IsInternalDevice && string.IsNullOrWhiteSpace(item.Name))
            {
                continue;
            }
            var networkCardConfig = await GetNetworkCardConfigAsync(item);
            networkCardConfigList.Add(networkCardConfig);
        }

        // Sorted by Name before mapping, so the list order does not depend on the order the
        // service returns.
        var dtoList = _mapper.Map<List<NetworkCardInfoDto>>(networkCardConfigList.OrderBy(s => s.Name));
        return new ResponseBase<NetworkCardListDto>
        {
            Code = 0,
            Message = string.Empty,
            Data = new NetworkCardListDto
            {
                NetworkCardInfoDtos = dtoList
            }
        };
    }

    /// <summary>
    /// 获取可用的Cpu
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseBase<AvailableRuntimeCpuDto>> GetAvailableRuntimeCpuAsync()
    {
        // Only the CpuId of each real core is returned; these are the values a caller can pass as
        // CpuNumber to EnableEtherCATAsync.
        var systemCpu = await _cpuServiceManager.GetRealCoresAsync();
        return new ResponseBase<AvailableRuntimeCpuDto>
        {
            Code = 0,
            Message = string.Empty,
            Data = new AvailableRuntimeCpuDto
            {
                AvailableCpuList = systemCpu.Select(s => s.CpuId).ToList()
            }
        };
    }

    /// <summary>
    /// 获取当前机器的IP是不是200网段
    /// </summary>
    /// <returns></returns>
    public async Task<ResponseModelBase> Set200IPAddress()
    {
        // 可用连接的网卡
        var networkCardDefaultConfigs = await _service.GetDefaultNetworkConfigsAsync();
        var ipConfig = networkCardDefaultConfigs.FirstOrDefault(s => s.IpAddressList != null && s.IpAddressList.Any(d => d.Address.Contains("192.168.1.200")) && s.Fixed);
        if (ipConfig == null)
        {
            // 当前机器的IP不是192.168.1.200网段，不进行设置
            return Core.Common.ConstantValue.ErrorCode.DevicedescriptionNotDefaultIpConfig();
        }

        // The matching 200 address of the adapter is the one restored.
        var ipV4Config = ipConfig.IpAddressList.FirstOrDefault(d => d.Address.Contains("192.168.1.200"))!;
        // A conflict counts only when a different card holds the address; the same card already
        // holding it is allowed.
        var ipConflict = await _service.CheckIpExistsAsync(ipV4Config.Address);
        if (ipConflict.IsExists && ipConflict.Key != ipConfig.Key)
        {
            return Core.Common.ConstantValue.ErrorCode.IPConflict();
        }
        var networkCardInfo = await _service.GetNetworkCardStateAsync(ipConfig.Key);
        // Only Abnormal blocks the restore; other states such as NoCarrier continue to the write.
        if (networkCardInfo == SdNetworkCardStatus.Abnormal)
        {
            return Core.Common.ConstantValue.ErrorCode.NetworkCardAvailableConnections();
        }

        // The write carries just the gateway, the single 200 address and static mode; DNS and
        // routes are not set on this config.
        var networkCardConfig = new NetworkCardConfig
        {
            Name = "",
            Key = ipConfig.Key,
            DisplayName = "",
            MacAddress = ""
        };
        networkCardConfig.SetGateway(ipConfig.Gateway)
                                      .SetIPV4Address(new List<(string address, string netmask)> { (ipV4Config.Address, ipV4Config.Netmask) })
                                      .SetIpSettingMode(IpSettingMode.Static);
        var result = await _serviceManager.SetNetworkConfigAsync(networkCardConfig);
        // On failure this returns an error code and skips the database save below.
        if (result == false)
        {
            // 设置失败
            return Core.Common.ConstantValue.ErrorCode.AcpSetIpError();
        }
        // The save is reached only after the network write has succeeded, so a failed write leaves
        // no saved changes from this call.
        await _dbContext.SaveChangesAsync();
        // Code 0 with an empty message is the success form these handlers return.
        return new ResponseModelBase { Code = 0, Message = string.Empty };
    }
}
