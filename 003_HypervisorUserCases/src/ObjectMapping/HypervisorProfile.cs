/*
 * AutoMapper configuration that turns network card configuration entities into a summary DTO and a
 * detail DTO, and turns a detail DTO back into an IPv4 address configuration. The summary map
 * merges the card state and the IP mode into a single display status, and it fills the address
 * only when the card actually holds one. The detail map fills the static IP fields only when the
 * mode is not DHCP. The reverse map mostly renames fields. The address and router maps are
 * registered in the same profile, so AutoMapper can use them for nested members.
 */
using AutoMapper;
using Hypervisor.UserCases.Infrastructure.Response;
using MetaHypervisor.Core.Enums;
using NetworkCardDetailDto = Hypervisor.UserCases.Infrastructure.Response.NetworkCardDetailDto;
using NetworkCardInfoDto = Hypervisor.UserCases.Infrastructure.Response.NetworkCardInfoDto;
using IpAddress = MetaHypervisor.Core.Entities.IpAddress;
using Router = MetaHypervisor.Core.Entities.Router;
using IpV4AddressConfig = MetaHypervisor.Core.Entities.IpV4AddressConfig;
using NetworkCardConfig = MetaHypervisor.Core.Entities.NetworkCardConfig;

namespace Hypervisor.UserCases.ObjectMapping;

public class HypervisorProfile : Profile
{
    public HypervisorProfile()
    {
        CreateMap<NetworkCardConfig, NetworkCardInfoDto>()
            .ForMember(dest => dest.Status, opt =>
            {
                // The checks run in a fixed order, so passthrough and EtherCAT take priority over
                // any IP mode. A Looking card whose IP mode is Disable is shown as Disable. All
                // other states fall through to the switch below.
                opt.MapFrom((NetworkCardConfig src, NetworkCardInfoDto _, NetworkCardStatus _, ResolutionContext _) =>
                {
                    if (src.Status == NetworkCardState.Passthrough)
                    {
                        return NetworkCardStatus.PassThrough;
                    }

                    if (src.Status == NetworkCardState.EtherCat)
                    {
                        return NetworkCardStatus.EtherCAT;
                    }

                    if (src.Status == NetworkCardState.Looking && src.Ipv4Config.Mode == IpSettingMode.Disable)
                    {
                        return NetworkCardStatus.Disable;
                    }
                    
                    // A Normal card whose mode is neither Static nor Dhcp is shown as Disable. Any
                    // other state lands on the final arm and becomes Unknown, including a Looking
                    // card in Static mode.
                    return src.Status switch
                    {
                        NetworkCardState.Unknown => NetworkCardStatus.Unknown,
                        NetworkCardState.NoCarrier => NetworkCardStatus.NoCarrier,
                        NetworkCardState.Normal => src.Ipv4Config.Mode switch
                        {
                            // 静态IP - 有IP
                            IpSettingMode.Static => NetworkCardStatus.Normal,
                            // DHCP - 有IP
                            IpSettingMode.Dhcp => NetworkCardStatus.Normal,
                            // 禁用网卡
                            IpSettingMode.Disable => NetworkCardStatus.Disable,
                            _ => NetworkCardStatus.Disable
                        },
                        _ => NetworkCardStatus.Unknown
                    };
                });
            })
            .ForMember(dest => dest.IpAddress, opt =>
            {
                // 必须是有IP的状态
                // 1. 状态是有效的
                // 2. IP模式为静态或DHCP
                opt.PreCondition(src =>
                    src.Status == NetworkCardState.Normal &&
                    (src.Ipv4Config.Mode == IpSettingMode.Static || src.Ipv4Config.Mode == IpSettingMode.Dhcp));

                // When the precondition fails, AutoMapper skips this member and the destination
                // keeps its current value. Only the first configured address is shown, and the
                // value is null when the list is empty.
                opt.MapFrom((src, d, p, s) => src.Ipv4Config?.Addresses?.FirstOrDefault()?.Address);
            });
            
            
        // ReverseMap registers the opposite direction as well, so each pair converts both ways.
        CreateMap<IpAddress, IpAddressDto>().ReverseMap();
        CreateMap<RouterDto, Router>().ReverseMap();
            
        CreateMap<NetworkCardConfig, NetworkCardDetailDto>()
            .ForMember(dest => dest.EthercatEnable, opt =>
            {
                // A missing Ethercat section counts as EtherCAT being off.
                opt.MapFrom((src, d, p, s) => src.Ethercat?.Status ?? false);
            })
            .ForMember(dest => dest.CpuNumber, opt =>
            {
                opt.PreCondition(src => src.Ethercat?.Status ?? false);
                // CpuNumber is set only while EtherCAT is enabled. Bind is parsed as an integer,
                // so "3" gives 3, while a null or non-numeric value gives 0.
                opt.MapFrom((src, d, p, s) => int.TryParse(src.Ethercat?.Bind, out var n) ? n : 0);
            })
            // 设置 IpSetting
            .ForMember(dest => dest.IpSettingMode, opt =>
            {
                // In DHCP mode, this field and every IP field below it are skipped, leaving the
                // destination's values untouched. Under DHCP, the addresses, gateway, routes and
                // DNS are not taken from the stored configuration.
                opt.PreCondition(src => src.Ipv4Config.Mode != IpSettingMode.Dhcp);
                opt.MapFrom((src, d, p, s) => src.Ipv4Config.Mode);
            })
            .ForMember(dest => dest.IpAddress, opt =>
            {
                opt.PreCondition(src => src.Ipv4Config?.Mode != IpSettingMode.Dhcp);
                opt.MapFrom((src, d, p, s) => src.Ipv4Config?.Addresses.FirstOrDefault()?.Address);
            })
            .ForMember(dest => dest.Gateway, opt =>
            {
                opt.PreCondition(src => src.Ipv4Config?.Mode != IpSettingMode.Dhcp);
                opt.MapFrom(src => src.Ipv4Config.Gateway);
            })
            .ForMember(dest => dest.IpAddressList, opt =>
            {
                opt.PreCondition(src => src.Ipv4Config?.Mode != IpSettingMode.Dhcp);
                opt.MapFrom((src, d, p, s) => src.Ipv4Config.Addresses);
            })
            .ForMember(dest => dest.RouterList, opt =>
            {
                opt.PreCondition(src => src.Ipv4Config?.Mode != IpSettingMode.Dhcp);
                opt.MapFrom((src, d, p, s) => src.Ipv4Config.Routers);
            })
            .ForMember(dest => dest.DnsList, opt =>
            {
                opt.PreCondition(src => src.Ipv4Config?.Mode != IpSettingMode.Dhcp);
                opt.MapFrom((src, d, p, s) => src.Ipv4Config.Dns);
            });
            
        // This map feeds edited detail values back into an IPv4 configuration. DisplayName becomes
        // Name, and each list property maps onto its collection counterpart. Destination members
        // not configured here follow AutoMapper's name matching.
        CreateMap<NetworkCardDetailDto, IpV4AddressConfig>()
            .ForMember(dest => dest.Name, opt =>
            {
                opt.MapFrom(src => src.DisplayName);
            })
            .ForMember(dest => dest.Mode, opt =>
            {
                opt.MapFrom(src => src.IpSettingMode);
            })
            .ForMember(dest => dest.Addresses, opt =>
            {
                opt.MapFrom(src => src.IpAddressList);
            })
            .ForMember(dest => dest.Dns, opt =>
            {
                opt.MapFrom(src => src.DnsList);
            })
            .ForMember(dest => dest.Routers, opt =>
            {
                opt.MapFrom(src => src.RouterList);
            });
    }
}
