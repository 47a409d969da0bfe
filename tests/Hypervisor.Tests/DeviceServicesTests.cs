using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Core.SerialPort;
using Hypervisor.Infrastructure.RemoteServiceCall;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Core.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Protos.Devices.NetworkCard;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The network, IO, PCIe and serial port services over the stand-in ADI agent.
/// </summary>
public class DeviceServicesTests
{
    private static INetworkService Network => TestServices.Get<INetworkService>();

    private static async Task<NetworkCardDevice> FirstCard() => (await Network.GetNetworkCardListAsync()).First();

    [Fact]
    public async Task NetworkConfigIsReadBackAndAnswersTheIpCheck()
    {
        var card = await FirstCard();
        var config = new NetworkCardConfig { Key = card.Key, Name = card.Name }
            .SetIPV4Address([("10.20.30.40", "255.255.255.0")])
            .SetGateway("10.20.30.1")
            .SetDNS(["10.20.30.2"])
            .SetRoute([("10.21.0.0", "255.255.0.0", "10.20.30.254", 3)])
            .SetIpSettingMode(IpSettingMode.Static);

        Assert.True(await Network.SetNetworkConfigAsync(config));

        var ip = Assert.Single(await Network.GetIpAddressListAsync(card.Key));
        Assert.Equal(("10.20.30.40", "255.255.255.0"), (ip.Address, ip.Netmask));
        Assert.Equal("10.20.30.1", await Network.GetGatewayAsync(card.Key));
        Assert.Equal(["10.20.30.2"], await Network.GetDnsAsync(card.Key));
        var route = Assert.Single(await Network.GetRouteListAsync(card.Key));
        Assert.Equal(("10.21.0.0", "255.255.0.0", "10.20.30.254", 3), (route.Address, route.NetMask, route.GateWay, route.Point));
        Assert.Equal(IpSettingMode.Static, (await FirstCard()).IpSettingMode);
        var exists = await Network.CheckIpExistsAsync("10.20.30.40");
        Assert.Equal((true, card.Key, card.Name), (exists.IsExits, exists.Key, exists.Name));
        Assert.False((await Network.CheckIpExistsAsync("10.20.30.41")).IsExits);
    }

    [Fact]
    public async Task EtherCatBindingIsListedAndDhcpOrDisableChangeTheMode()
    {
        var card = await FirstCard();

        Assert.False(await Network.EnableEtherCATAsync(card.Key, Environment.ProcessorCount));
        Assert.True(await Network.EnableEtherCATAsync(card.Key, 0));
        Assert.Equal([(card.Key, 0)], await Network.GetEtherCatInfoListAsync());
        Assert.Equal(NetworkCardStatus.EtherCATState, await Network.GetNetworkCardStateAsync(card.Key));
        Assert.True(await Network.DisabledEtherCATAsync(card.Key));
        Assert.Empty(await Network.GetEtherCatInfoListAsync());

        Assert.True(await Network.DisabledNetworkCardAsync(card.Key));
        Assert.Equal(IpSettingMode.Disable, (await FirstCard()).IpSettingMode);
        Assert.True(await Network.SetNetworkCardDHCPAsync(card.Key));
        Assert.Equal(IpSettingMode.Dhcp, (await FirstCard()).IpSettingMode);
    }

    [Fact]
    public async Task NetworkCardChangeIsPushedOnNetworkMonitor()
    {
        using var provider = new ADIAcpRemoteCallProvider(NullLogger<AcpRemoteCallProvider>.Instance, new AcpOptions(),
            new ConfigurationBuilder().Build());
        var pushed = new TaskCompletionSource<NetworkCardChangeState>(TaskCreationOptions.RunContinuationsAsynchronously);
        provider.AddMessageHandler(Protos.AdiIdGroups.FunctionCollention.NetWorkCard, Protos.AdiOffset.NetworkCardOffset.NetworkMonitor,
            new MessageHandler<NetworkMonitorOutput>(m => pushed.TrySetResult(m.ChangeState)));

        Assert.True(await Network.SetNetworkCardDHCPAsync((await FirstCard()).Key));

        Assert.Equal(NetworkCardChangeState.ChangeState, await pushed.Task.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public async Task PcieCardBoundAsEtherCatWarnsAndPassesThrough()
    {
        var pcie = TestServices.Get<IPcieDeviceService>();
        var devices = await pcie.GetAllPciDeviceAsync();
        var nic = devices.First(d => d.PcieDeviceType == PcieDeviceType.NetworkCard);
        var card = (await Network.GetNetworkCardListAsync()).Single(c => c.DevicePath == nic.Path);
        List<(string, bool)> passthrough = [(nic.Key, true)];

        var unbound = await pcie.PassthroughWringChecks(passthrough);
        Assert.Equal((false, 0), (unbound.Item1, unbound.Item2.Count));
        Assert.True(await Network.EnableEtherCATAsync(card.Key, 0));
        var (isWarning, types) = await pcie.PassthroughWringChecks(passthrough);
        Assert.True(await Network.DisabledEtherCATAsync(card.Key));
        Assert.True(isWarning);
        Assert.Equal([PassthroughCheckType.EtherCatStatus], types);

        Assert.False(await pcie.SetPcieDevicePassthroughAsync([(devices.First(d => !d.CanPassthrough).Key, true)]));
        Assert.True(await pcie.SetPcieDevicePassthroughAsync(passthrough));
        Assert.True(await pcie.IsMachinePcieDevicePassthroughAsync(nic.Key));
        Assert.Equal(NetworkCardStatus.PassthroughState, await Network.GetNetworkCardStateAsync(card.Key));
        Assert.True(await pcie.SetPcieDevicePassthroughAsync([(nic.Key, false)]));
        Assert.False((await pcie.GetPciDeviceAsync(nic.Key)).IsPassthrough);
    }

    [Fact]
    public async Task SerialPortTypeIsSetAndRead()
    {
        var serial = TestServices.Get<ISerialPortService>();
        var port = (await serial.GetSerialPortList()).First();

        Assert.True(await serial.SetSerialPortInfo(port.Key, SerialPortType.RS422));
        Assert.Equal(SerialPortType.RS422, await serial.GetSerialPortInfo(port.Key));
        Assert.Equal(SerialPortType.RS422, (await serial.GetSerialPortList()).First().SerialPortType);
        Assert.False(await serial.SetSerialPortInfo("missing", SerialPortType.RS232));
    }

    [Fact]
    public async Task IoModeIsSetAndRead()
    {
        var io = TestServices.Get<IIOService>();

        Assert.Equal(0, await io.SetModeAsync(IOMode.Active));
        Assert.Equal((0, IOMode.Active), await io.GetModeAsync());
        Assert.Equal(0, await io.SetModeAsync(IOMode.Inactive));
        Assert.Equal((0, IOMode.Inactive), await io.GetModeAsync());
    }
}
