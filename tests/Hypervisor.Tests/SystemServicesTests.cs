using System.Net;
using Acp.Stubs.Agents;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Protos.OS.Desktop;
using Xunit;
using DesktopCtrl = Hypervisor.Core.Models.DesktopCtrl;
using DesktopInput = Hypervisor.Core.Models.DesktopInput;

namespace Hypervisor.Tests;

/// <summary>
/// The system info, system operate and desktop services over the stand-in AOI and ADI agents.
/// </summary>
public class SystemServicesTests
{
    [Fact]
    public async Task FirewallRulesAreAddedEditedQueriedAndDeleted()
    {
        var service = TestServices.Get<ISystemOperateService>();
        Assert.Equal((true, true), await service.UFWEnbleAsync(true));
        Assert.True(await service.UFWStatusAsync());

        Assert.True(await service.UFWAddAsync(UFWProtocol.UFWProtocol_TCP, ["8080", "8081"], Direction.Direction_In,
            Policy.Policy_Y, ["10.0.0.5"], "web"));
        var added = (await service.UFWQueryAsync(new SystemUFWListInput { Ports = "8081" })).UfwRule!.Single(r => r.Description == "web");
        Assert.Equal((UFWProtocol.UFWProtocol_TCP, Direction.Direction_In, Policy.Policy_Y, "8080,8081"),
            (added.UFWProtocol, added.Direction, added.Policy, added.Port));

        Assert.True(await service.UFWEditAsync(added.Id, UFWProtocol.UFWProtocol_UDP, ["53"], Direction.Direction_Out,
            Policy.Policy_N, [], "dns"));
        var udp = await service.UFWQueryAsync(new SystemUFWListInput { UFWProtocol = UFWProtocol.UFWProtocol_UDP });
        Assert.Contains(udp.UfwRule!, r => r.Id == added.Id && r.Description == "dns" && r.Policy == Policy.Policy_N);
        Assert.DoesNotContain((await service.UFWQueryAsync(new SystemUFWListInput { UFWProtocol = UFWProtocol.UFWProtocol_TCP })).UfwRule!,
            r => r.Id == added.Id);

        Assert.True(await service.UFWDelAsync([added.Id]));
        Assert.DoesNotContain((await service.UFWQueryAsync(new SystemUFWListInput())).UfwRule!, r => r.Id == added.Id);
        Assert.False(await service.UFWDelAsync([added.Id]));

        Assert.Equal((true, false), await service.UFWEnbleAsync(false));
        Assert.False(await service.UFWStatusAsync());
    }

    [Fact]
    public async Task PingIsSetByOneFlagAndReadByNone()
    {
        var service = TestServices.Get<ISystemOperateService>();

        Assert.Equal((true, false), await service.PingOperate(false));
        Assert.False((await service.PingOperate()).Item2);
        Assert.Equal((true, true), await service.PingOperate(true));
        Assert.True((await service.PingOperate()).Item2);
    }

    [Fact]
    public async Task NtpThenManualTimeAreReadBack()
    {
        var operate = TestServices.Get<ISystemOperateService>();
        var info = TestServices.Get<ISystemInfoService>();

        var ntp = await operate.SetNtpServer("AsiaTokyo", "ntp.example.org");
        Assert.True(ntp.ifSuccess, ntp.msg);
        var time = await info.GetSystemTime();
        Assert.Equal(("AsiaTokyo", true, "ntp.example.org"), (time.TimeZone, time.Ntp, time.Server));
        Assert.InRange(time.Date, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

        var set = DateTime.Now.AddDays(3);
        Assert.True((await operate.SetSystemTime("AsiaShanghai", set)).success);
        time = await info.GetSystemTime();
        Assert.Equal(("AsiaShanghai", false), (time.TimeZone, time.Ntp));
        Assert.InRange(time.Date, set.AddMinutes(-1), set.AddMinutes(1));

        Assert.Equal((false, "timeZone error"), await operate.SetSystemTime("Mars", set));
    }

    [Fact]
    public async Task SignInAndUserListFollowTheConfiguredUsers()
    {
        StandInAgents.Users = new Dictionary<string, string> { ["alice"] = "a-1", ["bob"] = "b-2" };
        var service = TestServices.Get<ISystemInfoService>();

        Assert.True(await service.CheckUserPassword("alice", "a-1"));
        Assert.False(await service.CheckUserPassword("alice", "b-2"));
        Assert.False(await service.CheckUserPassword("carol", "a-1"));
        var users = await service.GetUserListAsync();
        Assert.True(users.Success);
        Assert.Equal(["alice", "bob"], users.Item2.Select(u => u.UserName));
    }

    [Fact]
    public async Task DesktopSetIsReadBackAndPushed()
    {
        var service = TestServices.Get<IDesktopService>();
        using var provider = new AOIAcpRemoteCallProvider(NullLogger<AcpRemoteCallProvider>.Instance, new AcpOptions(),
            new ConfigurationBuilder().Build());
        var pushed = new List<DesktopStatusChangedType>();
        provider.AddMessageHandler(Protos.AoiIdGroups.FunctionCollention.SystemOperate,
            Protos.AoiOffset.SystemOperateOffset.SystemDesktopStatusChange,
            new MessageHandler<DesktopStatusChangedPublish>(p => { lock (pushed) pushed.Add(p.Status); }));

        Assert.True((await service.SetSystemDesktop(new DesktopInput { Enable = true, Status = DesktopCtrl.DesktopStart })).IsSuccessful);
        Assert.True((await service.SetSystemDesktop(new DesktopInput { Enable = false, Status = DesktopCtrl.DesktopPause })).IsSuccessful);
        var status = await service.GetSystemDesktopStatus();
        Assert.Equal((false, DesktopCtrl.DesktopPause), (status.Enable, status.DesktopCtrl));
        Assert.True((await service.SetSystemDesktop(new DesktopInput { Enable = true, Status = DesktopCtrl.DesktopStart })).IsSuccessful);
        status = await service.GetSystemDesktopStatus();
        Assert.Equal((true, DesktopCtrl.DesktopStart), (status.Enable, status.DesktopCtrl));

        for (var wait = 0; wait < 50 && pushed.Count < 2; wait++)
        {
            await Task.Delay(100);
        }
        lock (pushed)
        {
            Assert.Equal([DesktopStatusChangedType.ChangedToStop, DesktopStatusChangedType.ChangedToRunning], pushed);
        }
    }

    [Fact]
    public async Task SystemInfoAndVersionsComeFromThisMachineAndTheLicenceCheckStaysOff()
    {
        var service = TestServices.Get<ISystemInfoService>();

        var info = await service.GetSystemInfoAsync();
        Assert.Equal(Dns.GetHostName(), info.HostName);
        Assert.True(info.StartTime < DateTime.Now);
        var (version, ok) = await service.SoftVersion();
        Assert.True(ok);
        Assert.Equal(Dns.GetHostName(), version.HostName);
        await Assert.ThrowsAsync<NotSupportedException>(() => service.SysLicenseVerify());
    }
}
