/*
 * Checks NetworkCardConfig's chained setters and the AutoMapper maps in HypervisorProfile. The
 * maps run from a card to the list and detail DTOs, and from a detail DTO back to
 * IpV4AddressConfig. Card always builds the same addresses, gateway, DNS and route, varying only
 * the state and IP mode, so each assertion shows which of those two inputs decides a mapped field.
 */
using AutoMapper;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.ObjectMapping;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Core.Enums;
using Xunit;

namespace Hypervisor.Tests;

public class NetworkCardConfigTests
{
    /// <summary>
    /// One mapper built from the profile serves every test.
    /// </summary>
    private static readonly IMapper Mapper =
        new MapperConfiguration(cfg => cfg.AddProfile<HypervisorProfile>()).CreateMapper();

    /// <summary>
    /// Each setter returns the card, so the calls chain. Addresses are (address, netmask) pairs,
    /// and the route tuple is (address, netmask, gateway, point).
    /// </summary>
    private static NetworkCardConfig Card(NetworkCardState state, IpSettingMode mode) =>
        new NetworkCardConfig { Name = "eth0", Key = "k0", Status = state }
            .SetGateway("192.168.1.1")
            .SetIPV4Address([("192.168.1.10", "255.255.255.0"), ("10.0.0.2", "255.0.0.0")])
            .SetDNS(["8.8.8.8"])
            .SetRoute([("10.1.0.0", "255.255.0.0", "192.168.1.254", 5)])
            .SetIpSettingMode(mode);

    [Fact]
    public void ChainFillsIpv4ConfigAndTogglesEtherCat()
    {
        // SetEtherCAT stores its number as the string Bind and switches EtherCAT on.
        var card = Card(NetworkCardState.Normal, IpSettingMode.Static).SetEtherCAT(3);

        var ip = card.Ipv4Config!;
        Assert.Equal(IpSettingMode.Static, ip.Mode);
        Assert.Equal("192.168.1.1", ip.Gateway);
        Assert.Equal(["192.168.1.10", "10.0.0.2"], ip.Addresses.Select(a => a.Address));
        // Every address, and the route below, takes the card's name.
        Assert.All(ip.Addresses, a => Assert.Equal("eth0", a.Name));
        var route = Assert.Single(ip.Routers);
        Assert.Equal(("10.1.0.0", "255.255.0.0", "192.168.1.254", 5, "eth0"), (route.Address, route.NetMask, route.GateWay, route.Point, route.Name));
        Assert.Equal(("3", true, "eth0"), (card.Ethercat!.Bind, card.Ethercat.Status, card.Ethercat.Name));

        // DisableEtherCAT keeps the EtherCAT object but sets Bind to "none" and Status to false.
        // On a card without one it leaves Ethercat null.
        card.DisableEtherCAT();
        Assert.Equal(("none", false), (card.Ethercat.Bind, card.Ethercat.Status));
        Assert.Null(new NetworkCardConfig().DisableEtherCAT().Ethercat);
    }

    [Fact]
    public void CardListStatusFollowsStateThenIpMode()
    {
        NetworkCardInfoDto Map(NetworkCardState s, IpSettingMode m) => Mapper.Map<NetworkCardInfoDto>(Card(s, m));

        // The Passthrough and EtherCat states decide the status whatever the IP mode. Otherwise
        // Disable mode yields Disable before the state is considered, Looking with an active mode
        // yields Unknown, and NoCarrier yields NoCarrier.
        Assert.Equal(NetworkCardStatus.PassThrough, Map(NetworkCardState.Passthrough, IpSettingMode.Static).Status);
        Assert.Equal(NetworkCardStatus.EtherCAT, Map(NetworkCardState.EtherCat, IpSettingMode.Disable).Status);
        Assert.Equal(NetworkCardStatus.Disable, Map(NetworkCardState.Looking, IpSettingMode.Disable).Status);
        Assert.Equal(NetworkCardStatus.Unknown, Map(NetworkCardState.Looking, IpSettingMode.Static).Status);
        Assert.Equal(NetworkCardStatus.NoCarrier, Map(NetworkCardState.NoCarrier, IpSettingMode.Static).Status);

        var connected = Map(NetworkCardState.Normal, IpSettingMode.Dhcp);
        // The list's IpAddress is the first configured address.
        Assert.Equal((NetworkCardStatus.Normal, "192.168.1.10", "k0"), (connected.Status, connected.IpAddress, connected.Key));
        var disabled = Map(NetworkCardState.Normal, IpSettingMode.Disable);
        // A disabled card shows no address, even though addresses are configured.
        Assert.Equal((NetworkCardStatus.Disable, null), (disabled.Status, disabled.IpAddress));
    }

    [Fact]
    public void DetailHidesAddressesUnderDhcpAndMapsBack()
    {
        var card = Card(NetworkCardState.EtherCat, IpSettingMode.Static).SetEtherCAT(2);
        // CpuNumber is parsed from Bind, so "2" gives 2. EthercatEnable follows the EtherCAT
        // status.
        var detail = Mapper.Map<NetworkCardDetailDto>(card);
        Assert.Equal((true, 2, IpSettingMode.Static, "192.168.1.10", "192.168.1.1"),
            (detail.EthercatEnable, detail.CpuNumber, detail.IpSettingMode, detail.IpAddress, detail.Gateway));
        Assert.Equal(["192.168.1.10", "10.0.0.2"], detail.IpAddressList.Select(a => a.Address));
        Assert.Equal(5, Assert.Single(detail.RouterList).Point);
        Assert.Equal(["8.8.8.8"], detail.DnsList);

        card.Ethercat!.Bind = "abc";
        // A Bind that is not a number maps to CpuNumber 0 rather than throwing.
        Assert.Equal(0, Mapper.Map<NetworkCardDetailDto>(card).CpuNumber);

        // Under DHCP the address, gateway and address list are hidden. With no EtherCAT set, the
        // flag is false and the CPU number is 0.
        var dhcp = Mapper.Map<NetworkCardDetailDto>(Card(NetworkCardState.Normal, IpSettingMode.Dhcp));
        Assert.Equal((false, 0, null, null), (dhcp.EthercatEnable, dhcp.CpuNumber, dhcp.IpAddress, dhcp.Gateway));
        Assert.Empty(dhcp.IpAddressList);

        detail.DisplayName = "LAN";
        // Mapping back takes DisplayName as the config's Name, and keeps the netmasks, the route
        // gateway and the DNS list.
        var back = Mapper.Map<IpV4AddressConfig>(detail);
        Assert.Equal(("LAN", IpSettingMode.Static, "192.168.1.1"), (back.Name, back.Mode, back.Gateway));
        Assert.Equal(["255.255.255.0", "255.0.0.0"], back.Addresses.Select(a => a.Netmask));
        Assert.Equal("192.168.1.254", Assert.Single(back.Routers).GateWay);
        Assert.Equal(["8.8.8.8"], back.Dns);
    }
}
