/*
 * Exercises the network, PCIe, IO and serial port handlers and the low-level services behind them,
 * all reached through WebHost.Instance.With, which hands each lambda a resolved instance. Most
 * tests follow the same pattern: read the current state through the service, change it through the
 * handler, read it back through both, and put the old state back in a finally block so later tests
 * find the machine as it was. The network tests share two helpers: Saved captures a card's mode,
 * gateway, addresses, DNS servers and routes, and Restore unbinds EtherCAT and then writes that
 * capture back. One serial port test skips the container and builds its handler over a Fake
 * service.
 */
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Core.SerialPort;
using Hypervisor.UserCases.Features.IO;
using Hypervisor.UserCases.Features.Network;
using Hypervisor.UserCases.Features.PcieDevice;
using Hypervisor.UserCases.Features.SerialPort;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using MetaHypervisor.Core.Entities;
using MetaHypervisor.Core.Enums;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;
using SerialPortInfo = Hypervisor.Core.SerialPort.SerialPortInfo;
using CardStatus = Hypervisor.UserCases.Infrastructure.Response.NetworkCardStatus;

namespace Hypervisor.Tests;

/// <summary>
/// The network, PCIe, IO and serial port handlers, resolved from the program's container over the stand-in agents.
/// </summary>
public class DeviceHandlerTests
{
    /// <summary>
    /// These wrappers fix the type argument of WebHost.Instance.With, so a test body only has to
    /// write the lambda.
    /// </summary>
    private static Task<T> Network<T>(Func<INetworkHandler, Task<T>> job) => WebHost.Instance.With(job);

    private static Task<T> Pcie<T>(Func<IPciDeviceHandler, Task<T>> job) => WebHost.Instance.With(job);

    /// <summary>
    /// Callers must give both type arguments, because C# cannot infer TService from the lambda
    /// alone.
    /// </summary>
    private static Task<T> Service<TService, T>(Func<TService, Task<T>> call) where TService : notnull => WebHost.Instance.With(call);

    /// <summary>A card the stand-in reports connected (its address settings are read), with its settings as they are.</summary>
    private static async Task<(NetworkCardDevice Card, NetworkCardConfig Saved)> ConnectedCard(int skip = 0)
    {
        // Only cards with status Normal are taken, so their address settings can be read. The skip
        // argument picks a later such card, and First throws if fewer than skip + 1 cards are
        // connected.
        var card = (await Service<INetworkService, List<NetworkCardDevice>>(s => s.GetNetworkCardListAsync()))
            .Where(c => c.NetworkCardStatus == Hypervisor.Core.Models.NetworkCardStatus.Normal).Skip(skip).First();
        return (card, await Saved(card.Key, card.IpSettingMode));
    }

    /// <summary>
    /// The snapshot is built from four separate service reads, not from the handler, so Restore
    /// writes back exactly what the low-level service reported. Each tuple is reshaped into the
    /// form its NetworkCardConfig setter takes.
    /// </summary>
    private static Task<NetworkCardConfig> Saved(string key, IpSettingMode mode) => Service<INetworkService, NetworkCardConfig>(async s =>
    {
        var config = new NetworkCardConfig { Key = key }.SetIpSettingMode(mode).SetGateway(await s.GetGatewayAsync(key))
            .SetIPV4Address((await s.GetIpAddressListAsync(key)).Select(a => (a.Address, a.Netmask)).ToList())
            .SetDNS(await s.GetDnsAsync(key))
            .SetRoute((await s.GetRouteListAsync(key)).Select(r => (r.Address, r.NetMask, r.GateWay, r.Point)).ToList());
        return config;
    });

    /// <summary>
    /// The &amp;&amp; short-circuits: if unbinding EtherCAT fails, the saved config is not written
    /// back and the result is false, which every finally block asserts against.
    /// </summary>
    private static Task<bool> Restore(NetworkCardConfig saved) => Service<INetworkService, bool>(async s =>
        await s.DisabledEtherCATAsync(saved.Key!) && await s.SetNetworkConfigAsync(saved));

    /// <summary>
    /// Builds a fixed static configuration with one address, one DNS server and one route with
    /// Point 5. Only the address varies, so each test works in its own subnet (10.61, 10.63,
    /// 10.64).
    /// </summary>
    private static NetworkCardDetailDto Detail(string key, string address) => new()
    {
        Key = key, DisplayName = key, IpSettingMode = IpSettingMode.Static, Gateway = "10.61.0.1",
        IpAddressList = [new IpAddressDto { Address = address, Netmask = "255.255.255.0" }], DnsList = ["10.61.0.2"],
        RouterList = [new RouterDto { Address = "10.62.0.0", NetMask = "255.255.0.0", GateWay = "10.61.0.254", Point = 5 }],
    };

    [Fact]
    public async Task NetworkConfigIsSetReadInTheDetailAndFoundByTheIpCheck()
    {
        var (card, saved) = await ConnectedCard();
        try
        {
            Assert.True((await Network(h => h.SetNetworkConfigAsync(Detail(card.Key, "10.61.0.5")))).Data.IsSucceed);

            var detail = (await Network(h => h.GetNetworkConfigAsync(card.Key))).Data;
            // After a static config is set, EtherCAT reads back as disabled, and the single
            // address appears both as IpAddress and as the only entry of IpAddressList.
            Assert.Equal((IpSettingMode.Static, "10.61.0.5", "10.61.0.1", false), (detail.IpSettingMode, detail.IpAddress, detail.Gateway, detail.EthercatEnable));
            Assert.Equal(("10.61.0.5", "255.255.255.0"), (detail.IpAddressList.Single().Address, detail.IpAddressList.Single().Netmask));
            Assert.Equal(["10.61.0.2"], detail.DnsList);
            var route = Assert.Single(detail.RouterList);
            Assert.Equal(("10.62.0.0", "255.255.0.0", "10.61.0.254", 5), (route.Address, route.NetMask, route.GateWay, route.Point));

            // The lookup reports the holder's interface name, not its key. An address that no card
            // holds gives false and an empty string, not null.
            var found = (await Network(h => h.CheckIpExistsAsync("10.61.0.5"))).Data;
            Assert.Equal((true, card.InterfaceName), (found.IsExists, found.NetworkCardName));
            var free = (await Network(h => h.CheckIpExistsAsync("10.61.0.6"))).Data;
            Assert.Equal((false, ""), (free.IsExists, free.NetworkCardName));
        }
        finally
        {
            Assert.True(await Restore(saved));
        }
    }

    [Fact]
    public async Task CardListIsSortedByNameWithEachCardsState()
    {
        var (card, saved) = await ConnectedCard();
        try
        {
            Assert.True((await Network(h => h.SetNetworkConfigAsync(Detail(card.Key, "10.63.0.5")))).Data.IsSucceed);
            var cards = await Service<INetworkService, List<NetworkCardDevice>>(s => s.GetNetworkCardListAsync());

            var list = (await Network(h => h.GetNetworkCardListAsync())).Data.NetworkCardInfoDtos;

            // The handler's list is expected to drop internal cards that have a blank name and to
            // sort the rest by Name. The expected keys come from the service list with the same
            // filter and sort, so the two must match key for key; for example, an internal card
            // with an empty Name is left out, while an internal card named "eth1" is kept.
            Assert.Equal(cards.Where(c => !c.IsInternalDevice || !string.IsNullOrWhiteSpace(c.Name)).OrderBy(c => c.Name).Select(c => c.Key),
                list.Select(c => c.Key));
            var shown = list.Single(c => c.Key == card.Key);
            Assert.Equal((CardStatus.Normal, "10.63.0.5", card.Name, card.MAC), (shown.Status, shown.IpAddress, shown.Name, shown.MacAddress));
            // NoCarrier from the service maps to NoCarrier in the handler's CardStatus, a
            // different enum whose member has the same name.
            foreach (var other in cards.Where(c => c.NetworkCardStatus == Hypervisor.Core.Models.NetworkCardStatus.NoCarrier))
            {
                Assert.Equal(CardStatus.NoCarrier, list.Single(c => c.Key == other.Key).Status);
            }

            // The card is disabled through the service directly. The handler then reports it as
            // Disable with a null IP address, even though an address was set above.
            Assert.True(await Service<INetworkService, bool>(s => s.DisabledNetworkCardAsync(card.Key)));
            var disabled = (await Network(h => h.GetNetworkCardListAsync())).Data.NetworkCardInfoDtos.Single(c => c.Key == card.Key);
            Assert.Equal((CardStatus.Disable, null), (disabled.Status, disabled.IpAddress));
        }
        finally
        {
            Assert.True(await Restore(saved));
        }
    }

    [Fact]
    public async Task EtherCatIsBoundOnceAndShownOnTheCard()
    {
        var (card, saved) = await ConnectedCard();
        // The highest CPU index is used for the EtherCAT binding; on an 8-core machine that is 7.
        var cpu = Environment.ProcessorCount - 1;
        var dto = new NetworkCardDetailDto { Key = card.Key, DisplayName = card.InterfaceName, CpuNumber = cpu };
        try
        {
            Assert.True((await Network(h => h.EnableEtherCATAsync(dto))).Data.IsSucceed);

            var detail = (await Network(h => h.GetNetworkConfigAsync(card.Key))).Data;
            Assert.Equal((true, cpu), (detail.EthercatEnable, detail.CpuNumber));
            Assert.Equal(CardStatus.EtherCAT, (await Network(h => h.GetNetworkCardListAsync())).Data.NetworkCardInfoDtos.Single(c => c.Key == card.Key).Status);
            // Enabling a second time with the same card and CPU throws a business exception, and
            // its message embeds the interface name and the CPU number.
            var again = await Assert.ThrowsAsync<BusinessExctption>(() => Network(h => h.EnableEtherCATAsync(dto)));
            Assert.Equal($"网卡设备{card.InterfaceName}已在cpu{cpu}上设置EtherCAT", again.Message);

            // Writing an ordinary network config to the card drops its EtherCAT binding, so the
            // service's binding list is empty afterwards. This holds only if no other card was
            // bound at that time.
            Assert.True((await Network(h => h.SetNetworkConfigAsync(Detail(card.Key, "10.64.0.5")))).Data.IsSucceed);
            Assert.Empty(await Service<INetworkService, List<(string Key, int BindCpuId)>>(s => s.GetEtherCatInfoListAsync()));
        }
        finally
        {
            Assert.True(await Restore(saved));
        }
    }

    [Fact]
    public async Task UnknownCardKeyIsRefused()
    {
        var error = await Assert.ThrowsAsync<BusinessExctption>(() => Network(h => h.GetNetworkConfigAsync("no-such-card")));
        Assert.Equal("网卡设备不存在", error.Message);
    }

    [Fact]
    public async Task RuntimeCpusAreTheRealTimeCores()
    {
        var cores = await Service<ICpuService, List<CpuCore>>(s => s.GetCoresAsync());
        var last = cores.Max(c => c.CpuId);
        // Every core not in rt is passed as the non-real-time list, so the two lists always split
        // the cores between them. Example: with cores 0 to 3 and rt [3], the call is
        // SetRealCoreAsync([3], [0, 1, 2]).
        Task<bool> SetRealTime(List<int> rt) =>
            Service<ICpuService, bool>(s => s.SetRealCoreAsync(rt, cores.Select(c => c.CpuId).Except(rt).ToList()));
        try
        {
            Assert.True(await SetRealTime([last]));
            // The available runtime CPUs are exactly the real-time cores, and with none set the
            // list is empty.
            Assert.Equal([last], (await Network(h => h.GetAvailableRuntimeCpuAsync())).Data.AvailableCpuList);
            Assert.True(await SetRealTime([]));
            Assert.Empty((await Network(h => h.GetAvailableRuntimeCpuAsync())).Data.AvailableCpuList);
        }
        finally
        {
            // Puts back the real-time set that GetCoresAsync reported at the start, whatever it
            // was.
            Assert.True(await SetRealTime(cores.Where(c => c.IsRealCore).Select(c => c.CpuId).ToList()));
        }
    }

    [Fact]
    public async Task DefaultAddressIsRestoredUnlessAnotherCardHoldsIt()
    {
        // Exactly one default config must be marked Fixed, or Single throws; its key must also
        // appear in the card list, or the next Single throws.
        var defaults = await Service<INetworkService, List<Hypervisor.Core.Network.Services.DefaultNetworkConfig>>(s => s.GetDefaultNetworkConfigsAsync());
        var fixedKey = defaults.Single(d => d.Fixed).Key;
        var cards = await Service<INetworkService, List<NetworkCardDevice>>(s => s.GetNetworkCardListAsync());
        var card = cards.Single(c => c.Key == fixedKey);
        var saved = await Saved(card.Key, card.IpSettingMode);
        try
        {
            var done = await Network(h => h.Set200IPAddress());
            Assert.Equal(0, done.Code);
            var address = Assert.Single(await Service<INetworkService, List<IpAddress>>(s => s.GetIpAddressListAsync(card.Key)));
            Assert.Equal(("192.168.1.200", "255.255.255.0"), (address.Address, address.Netmask));
            Assert.Equal(IpSettingMode.Static, (await Service<INetworkService, List<NetworkCardDevice>>(s => s.GetNetworkCardListAsync()))
                .Single(c => c.Key == card.Key).IpSettingMode);
        }
        finally
        {
            Assert.True(await Restore(saved));
        }

        // The conflict half needs a second card. When only the fixed card exists, the test ends
        // after the first half.
        var other = cards.FirstOrDefault(c => c.Key != fixedKey);
        if (other == null)
        {
            return;
        }
        var otherSaved = await Saved(other.Key, other.IpSettingMode);
        try
        {
            Assert.True((await Network(h => h.SetNetworkConfigAsync(Detail(other.Key, "192.168.1.200")))).Data.IsSucceed);
            var conflict = await Network(h => h.Set200IPAddress());
            Assert.Equal((-1, "IP地址冲突"), (conflict.Code, conflict.Message));
        }
        finally
        {
            Assert.True(await Restore(otherSaved));
        }
    }

    [Fact]
    public async Task PcieListsGroupDevicesWithTheLostOnesLast()
    {
        var all = await Service<IPcieDeviceService, List<PcieDevice>>(s => s.GetAllPciDeviceAsync());

        var expand = (await Pcie(h => h.GetPcieDeviceListAsync())).Data.PcieDevices;
        // Expand devices that are present are grouped by IOMMU group number. The handler's list
        // must start with those groups in the same order, each keyed by the number as a string.
        var present = all.Where(d => d.DeviceType == DeviceType.Expand && !d.IsLost).GroupBy(d => d.IommuGroupNum).ToList();
        Assert.Equal(present.Select(g => g.Key.ToString()), expand.Take(present.Count).Select(g => g.Key));
        Assert.All(expand.Take(present.Count), g => Assert.True(g.Exists));
        // Every group after the present ones is made of lost devices: none of them exists or can
        // be passed through, and their children add up to exactly the number of lost Expand
        // devices.
        Assert.All(expand.Skip(present.Count), g => Assert.False(g.Exists || g.CanPassthrough));
        Assert.Equal(all.Count(d => d.DeviceType == DeviceType.Expand && d.IsLost), expand.Skip(present.Count).Sum(g => g.Children.Count));
        // The device at 0000:02:00.0 must be a display card that can be passed through; the
        // passthrough test below uses the same key.
        var gpu = expand.SelectMany(g => g.Children).Single(d => d.Key == "0000:02:00.0");
        Assert.Equal((PcieDeviceType.DisplayCard, true), (gpu.DeviceType, gpu.CanPassthrough));

        var builtIn = (await Pcie(h => h.GetInternalPcieDeviceListAsync())).Data.PcieDevices;
        // The internal list must cover exactly the BuiltIn devices. Keys are compared sorted, so
        // grouping and order do not matter.
        Assert.Equal(all.Where(d => d.DeviceType == DeviceType.BuiltIn).Select(d => d.Key).Order(),
            builtIn.SelectMany(g => g.Children).Select(d => d.Key).Order());
        Assert.All(builtIn, g => Assert.True(g.IsInternal));
        // The group that holds 0000:00:02.0 is reported as not passable.
        var vga = builtIn.Single(g => g.Children.Any(d => d.Key == "0000:00:02.0"));
        Assert.False(vga.CanPassthrough);
    }

    [Fact]
    public async Task LostDeviceIsAbnormalUntilRemovedAndAPassthroughWaitsForRestart()
    {
        // Exactly one lost device must be listed at the start, or Assert.Single fails. While it is
        // listed, the status is Abnormal with the message shown.
        var lost = Assert.Single(await Service<IPcieDeviceService, List<PcieDevice>>(s => s.GetAllPciDeviceAsync()), d => d.IsLost);
        var abnormal = (await Pcie(h => h.GetPciStatusAsync()));
        Assert.Equal((PcieState.Abnormal, "PCIE设备丢失"), (abnormal.Data.State, abnormal.Message));

        // Removal is refused for a device that is present and succeeds for the lost one. After
        // that no group is missing, and the status leaves Abnormal.
        Assert.False((await Pcie(h => h.RemoveLostPcieDeviceAsync([new SetPcieDeviceDto { Key = "0000:02:00.0" }]))).Data.IsSucceed);
        Assert.True((await Pcie(h => h.RemoveLostPcieDeviceAsync([new SetPcieDeviceDto { Key = lost.Key }]))).Data.IsSucceed);
        Assert.DoesNotContain((await Pcie(h => h.GetPcieDeviceListAsync())).Data.PcieDevices, g => !g.Exists);
        Assert.NotEqual(PcieState.Abnormal, (await Pcie(h => h.GetPciStatusAsync())).Data.State);

        try
        {
            // Passthrough shows on the group at once, and the PCIe status moves to WaitForReboot.
            Assert.True((await Pcie(h => h.SetPcieDevicePassthroughAsync([new SetPcieDeviceDto { Key = "0000:02:00.0", IsPassthrough = true }]))).Data.IsSucceed);
            Assert.True((await Pcie(h => h.GetPcieDeviceListAsync())).Data.PcieDevices.Single(g => g.Children.Any(d => d.Key == "0000:02:00.0")).IsPassthrough);
            Assert.Equal(PcieState.WaitForReboot, (await Pcie(h => h.GetPciStatusAsync())).Data.State);
        }
        finally
        {
            // Undoing the passthrough in finally leaves 0000:02:00.0 as it was for other tests.
            Assert.True((await Pcie(h => h.SetPcieDevicePassthroughAsync([new SetPcieDeviceDto { Key = "0000:02:00.0", IsPassthrough = false }]))).Data.IsSucceed);
        }
        // An unknown key throws rather than returning a failed result, and the message quotes the
        // key.
        var unknown = await Assert.ThrowsAsync<BusinessExctption>(() => Pcie(h => h.SetPcieDevicePassthroughAsync([new SetPcieDeviceDto { Key = "none", IsPassthrough = true }])));
        Assert.Equal("PCIE设备:'none'不存在", unknown.Message);
    }

    [Fact]
    public async Task PassthroughOfAnEtherCatCardWarns()
    {
        // The first network-card PCIe device is matched to its network card by device path; Single
        // fails if no card, or more than one, has that path.
        var nic = (await Service<IPcieDeviceService, List<PcieDevice>>(s => s.GetAllPciDeviceAsync())).First(d => d.PcieDeviceType == PcieDeviceType.NetworkCard);
        var card = (await Service<INetworkService, List<NetworkCardDevice>>(s => s.GetNetworkCardListAsync())).Single(c => c.DevicePath == nic.Path);
        List<SetPcieDeviceDto> request = [new SetPcieDeviceDto { Key = nic.Key, IsPassthrough = true }];

        // With no EtherCAT binding, the warning check returns code 0 and an empty list.
        var calm = await Pcie(h => h.WarningCheck(request));
        Assert.Equal((0, 0), (calm.Code, calm.Data.Count));
        var saved = await Saved(card.Key, card.IpSettingMode);
        try
        {
            // Binding EtherCAT to CPU 0 through the service turns the same request into a warning:
            // code -1, a message, and one warning code in Data.
            Assert.True(await Service<INetworkService, bool>(s => s.EnableEtherCATAsync(card.Key, 0)));
            var warned = await Pcie(h => h.WarningCheck(request));
            Assert.Equal((-1, "PCIE设备透传存在风险"), (warned.Code, warned.Message));
            Assert.Equal([10101], warned.Data);
        }
        finally
        {
            Assert.True(await Restore(saved));
        }

        try
        {
            // The passthrough is applied after Restore has unbound EtherCAT, and the network list
            // then shows the card as PassThrough.
            Assert.True((await Pcie(h => h.SetPcieDevicePassthroughAsync(request))).Data.IsSucceed);
            Assert.Equal(CardStatus.PassThrough, (await Network(h => h.GetNetworkCardListAsync())).Data.NetworkCardInfoDtos.Single(c => c.Key == card.Key).Status);
        }
        finally
        {
            Assert.True((await Pcie(h => h.SetPcieDevicePassthroughAsync([new SetPcieDeviceDto { Key = nic.Key, IsPassthrough = false }]))).Data.IsSucceed);
        }
    }

    [Fact]
    public async Task IoModeHighActivatesTheHiddenPort()
    {
        try
        {
            // Setting High through the handler puts the IO service in mode Active with code 0, and
            // Default puts it in Inactive; the handler reads these back as High and Default.
            Assert.True((await WebHost.Instance.With<IIOHandler, bool>(async h => (await h.SetIOModeAsync(IOStatus.High)).Data)));
            Assert.Equal((0, IOMode.Active), await Service<IIOService, (int, IOMode)>(s => s.GetModeAsync()));
            Assert.Equal(IOStatus.High, (await WebHost.Instance.With<IIOHandler, IOStatus>(async h => (await h.GetIOModeAsync()).Data)));

            Assert.True((await WebHost.Instance.With<IIOHandler, bool>(async h => (await h.SetIOModeAsync(IOStatus.Default)).Data)));
            Assert.Equal((0, IOMode.Inactive), await Service<IIOService, (int, IOMode)>(s => s.GetModeAsync()));
            Assert.Equal(IOStatus.Default, (await WebHost.Instance.With<IIOHandler, IOStatus>(async h => (await h.GetIOModeAsync()).Data)));

            // After Disable is set through the service, GetIOModeAsync answers -1 with a message
            // instead of a mode.
            Assert.Equal(0, await Service<IIOService, int>(s => s.SetModeAsync(IOMode.Disable)));
            var missing = await WebHost.Instance.With<IIOHandler, (int, string)>(async h =>
            {
                var r = await h.GetIOModeAsync();
                return (r.Code, r.Message);
            });
            Assert.Equal((-1, "未检测到第五网口，请检查BIOS设置 !"), missing);
        }
        finally
        {
            // The test ends in Inactive, the same mode the Default step produces.
            Assert.Equal(0, await Service<IIOService, int>(s => s.SetModeAsync(IOMode.Inactive)));
        }
    }

    [Fact]
    public async Task SerialPortTypeIsSetOnTheFirstPort()
    {
        var ports = await Service<ISerialPortService, List<SerialPortInfo>>(s => s.GetSerialPortList());
        // The port list must hold one BuiltIn port followed by one Expand port. The handler's set
        // call takes no key, and the test checks that it landed on the first port.
        Assert.Equal(new[] { DeviceType.BuiltIn, DeviceType.Expand }, ports.Select(p => p.DeviceType));
        var port = ports.First();
        try
        {
            Assert.True((await WebHost.Instance.With<ISerialPortHandler, bool>(async h =>
                (await h.SetSerialPort(new SetSerialPortDto { SerialPortType = SerialPortType.RS422 })).Data.IsSucceed)));
            Assert.Equal(SerialPortType.RS422, await Service<ISerialPortService, SerialPortType>(s => s.GetSerialPortInfo(port.Key)));
            Assert.Equal(SerialPortType.RS422, await WebHost.Instance.With<ISerialPortHandler, SerialPortType>(async h => (await h.GetSerialPort()).Data.SerialPortType));

            var refused = await WebHost.Instance.With<ISerialPortHandler, (int, bool)>(async h =>
            {
                var r = await h.SetSerialPort(new SetSerialPortDto { SerialPortType = SerialPortType.Unknown });
                return (r.Code, r.Data.IsSucceed);
            });
            // Unknown is not accepted as a type. The call still returns code 0, but IsSucceed is
            // false.
            Assert.Equal((0, false), refused);
        }
        finally
        {
            // Writes back, through the service, the type the port had when the list was read.
            Assert.True(await Service<ISerialPortService, bool>(s => s.SetSerialPortInfo(port.Key, port.SerialPortType)));
        }
    }

    [Fact]
    public async Task NoSerialPortReadsUnknownAndRefusesTheSet()
    {
        // The Fake supplies only GetSerialPortList, which returns an empty list, and the handler
        // is built by hand instead of through the container.
        var none = Fake<ISerialPortService>.With(("GetSerialPortList", _ => Task.FromResult(new List<SerialPortInfo>())));
        var handler = new SerialPortHandler(none, NullLogger<SerialPortHandler>.Instance);

        // With no ports, reading gives Unknown instead of failing, while setting throws a business
        // exception.
        Assert.Equal(SerialPortType.Unknown, (await handler.GetSerialPort()).Data.SerialPortType);
        var error = await Assert.ThrowsAsync<BusinessExctption>(() => handler.SetSerialPort(new SetSerialPortDto { SerialPortType = SerialPortType.RS232 }));
        Assert.Equal("串口设备找不到", error.Message);
    }
}
