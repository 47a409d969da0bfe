/*
 * Checks the CPU, memory, machine and dual-domain use cases through WebHost.Instance and compares
 * their answers with what the test process can read itself: Environment.ProcessorCount,
 * /proc/meminfo, the root drive and Dns.GetHostName. Several tests flip static flags on
 * IHypervisorApplication or fields on StandInAgents.Adi and StandInAgents.Aoi. Those values are
 * shared by every resolution through the same host, so each change is undone in a finally block.
 * The helpers at the top wrap the With calls for CPU, memory and domain info and for the desktop
 * operation.
 */
using System.Net;
using System.Runtime.InteropServices;
using Acp.Stubs.Agents;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Core.Resources;
using Hypervisor.UserCases.Features.Cpu;
using Hypervisor.UserCases.Features.DualDomain;
using Hypervisor.UserCases.Features.Machine;
using Hypervisor.UserCases.Features.Memory;
using Hypervisor.UserCases.Hypervisor;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging.Abstractions;
using Protos.OS.AdiSystem;
using SystemControlType = Protos.OS.MetaOS.SystemControlType;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The CPU, memory, machine and dual-domain use cases, resolved from the program's container over the stand-in agents.
/// </summary>
public class MachineHandlerTests
{
    private static readonly WebHost Host = WebHost.Instance;

    /// <summary>
    /// The last core serves as the real-time core throughout, because CPU0 reports IsCanConfigRT
    /// false. It is kept as a string because request and response ids are strings.
    /// </summary>
    private static readonly string LastCore = $"{Environment.ProcessorCount - 1}";

    private static Task<CpuBaseInfoDto> CpuInfo() => Host.With<ICpuHandler, CpuBaseInfoDto>(async h => (await h.GetCpuInfoAsync()).Data);

    private static Task<MemoryInfoDto> MemoryInfo() => Host.With<IMemoryHandler, MemoryInfoDto>(async h => (await h.GetInfoAsync()).Data);

    private static Task<DualDomainInfoResponseDto> DomainInfo() =>
        Host.With<IDualDomainHandler, DualDomainInfoResponseDto>(async h => (await h.GetSystemInfo()).Data);

    /// <summary>
    /// Returns only the response Code, which the desktop test expects to be 0 on success and -1 on
    /// refusal.
    /// </summary>
    private static Task<int> Desktop(bool enable, string operate) => Host.With<IDualDomainHandler, int>(async h =>
        (await h.DesktopOperate(new DesktopOperateRequest { DesktopEnable = enable, DesktopOperate = operate })).Code);

    [Fact]
    public async Task CpuInfoSetRealCoresAndStatus()
    {
        var before = await CpuInfo();
        Assert.Equal(Environment.ProcessorCount, before.Cpu.Count);
        // MaxRTCount is one less than the core count, and CPU0 is the core that cannot be
        // configured as real-time.
        Assert.Equal(Environment.ProcessorCount - 1, before.Cpu.MaxRTCount);
        Assert.Equal(Enumerable.Range(0, Environment.ProcessorCount).Select(i => $"CPU{i}"), before.CpuCores.Select(c => c.Name));
        Assert.False(before.CpuCores[0].IsCanConfigRT);
        try
        {
            // The `is var r` pattern always matches, so the default branch never runs; it only
            // lets the response be turned into a tuple inside one expression.
            var set = await Host.With<ICpuHandler, (int, bool)>(async h =>
                (await h.SetRealCoreAsync([new CpuGrupRequestDto { Id = LastCore, IsRt = true }])) is var r ? (r.Code, r.Data.IsSucceed) : default);
            Assert.Equal((0, true), set);
            Assert.True((await CpuInfo()).CpuCores.Single(c => c.Id == LastCore).IsRT);
            // A change to the real-time cores puts the CPU status into WaitForReboot.
            Assert.Equal(CpuState.WaitForReboot, await Host.With<ICpuHandler, CpuState>(async h => (await h.GetStatusAsync()).Data.State));
        }
        finally
        {
            // The finally block clears the flag without checking the result; the assertion after
            // it confirms that the clear took effect.
            await Host.With<ICpuHandler, object>(async h => await h.SetRealCoreAsync([new CpuGrupRequestDto { Id = LastCore, IsRt = false }]));
        }
        Assert.False((await CpuInfo()).CpuCores.Single(c => c.Id == LastCore).IsRT);
    }

    [Fact]
    public async Task RealTimeCannotBeClearedOnEtherCatCore()
    {
        var key = (await Host.With<INetworkService, List<Hypervisor.Core.Models.NetworkCardDevice>>(n => n.GetNetworkCardListAsync()))[0].Key;
        // Binds EtherCAT on the first listed card to the last core, so that core is both
        // configurable as real-time and bound to EtherCAT.
        Assert.True(await Host.With<INetworkService, bool>(n => n.EnableEtherCATAsync(key, int.Parse(LastCore))));
        try
        {
            Assert.True((await CpuInfo()).CpuCores.Single(c => c.Id == LastCore).IsEthercat);
            // Setting the bound core real-time passes; clearing it is refused, the other item of the request included.
            await Host.With<ICpuHandler, object>(async h => await h.SetRealCoreAsync([new CpuGrupRequestDto { Id = LastCore, IsRt = true }]));
            // Code -1 with null Data means the response carries no result object, and the core
            // still reads IsRT true afterwards.
            var refused = await Host.With<ICpuHandler, (int, object?)>(async h => (await h.SetRealCoreAsync(
                [new CpuGrupRequestDto { Id = "0", IsRt = false }, new CpuGrupRequestDto { Id = LastCore, IsRt = false }])) is var r ? (r.Code, r.Data) : default);
            Assert.Equal((-1, null), refused);
            Assert.True((await CpuInfo()).CpuCores.Single(c => c.Id == LastCore).IsRT);
        }
        finally
        {
            // EtherCAT is unbound before real-time is cleared, because clearing is refused while
            // the core is bound.
            await Host.With<INetworkService, bool>(n => n.DisabledEtherCATAsync(key));
            await Host.With<ICpuHandler, object>(async h => await h.SetRealCoreAsync([new CpuGrupRequestDto { Id = LastCore, IsRt = false }]));
        }
    }

    [Fact]
    public async Task MemoryInfoSetSizeWaitRebootAndInit()
    {
        // MemTotal in /proc/meminfo is given in KiB, and dividing by 1024 gives MiB, the unit that
        // TotalSize is compared in. Example: "MemTotal: 16384000 kB" gives 16000.
        var total = (int)(File.ReadLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:")).Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]
                          is var kib ? long.Parse(kib) / 1024 : 0);
        // One eighth plus one sits just above the real-time minimum of total / 8. With 16000 that
        // is 2001, leaving 13999 for the other domain, well above its minimum of 4000.
        var size = total / 8 + 1;
        try
        {
            Assert.Equal(0, await Host.With<IMemoryHandler, int>(async h => (await h.SetRealDomainMemorySizeAsync(size)).Code));
            var info = await MemoryInfo();
            Assert.Equal((total, size, total - size, MemoryConfigType.CustomConfig), (info.TotalSize, info.RealTimeSize, info.NonRealTimeSize, info.ConfigType));
            Assert.Equal((total / 8, total / 4), (info.RealTimeMinSize, info.NonRealTimeMinSize));
            Assert.Equal(MemoryState.WaitForReboot, await Host.With<IMemoryHandler, MemoryState>(async h => (await h.IsWaitRebootAsync()).Data.State));
            // A size that leaves the non-real-time domain below its minimum is refused.
            Assert.Equal(-1, await Host.With<IMemoryHandler, int>(async h => (await h.SetRealDomainMemorySizeAsync(total)).Code));
        }
        finally
        {
            // InitConfig resets the real-time size to a quarter of the total; with 16000 that is
            // 4000, as the check after the finally expects.
            Assert.True(await Host.With<IMemoryHandler, bool>(async h => (await h.InitConfigAsync()).Data.IsSucceed));
        }
        var init = await MemoryInfo();
        Assert.Equal((total / 4, MemoryConfigType.InitConfig), (init.RealTimeSize, init.ConfigType));
    }

    [Fact]
    public async Task OverviewReadsTheMachine()
    {
        var overview = (await Host.With<IMachineHandler, Hypervisor.UserCases.Infrastructure.Results.ResponseBase<MachineOverviewDto>>(h => h.OverviewAsync())).Data;
        Assert.Equal((Dns.GetHostName(), Environment.ProcessorCount, (await MemoryInfo()).TotalSize), (overview.MachineName, overview.CpuCount, overview.Memory));
        // Disk size is compared in whole GiB, truncated by integer division.
        Assert.Equal((int)(new DriveInfo("/").TotalSize / 1024 / 1024 / 1024), overview.DiskSize[0]);
        Assert.NotNull(overview.Voltage);
        Assert.False(string.IsNullOrEmpty(overview.MachineIp));
    }

    [Fact]
    public async Task FunctionsFlagWhatTheAgentsReport()
    {
        // Both connection flags must be set at the start, because the later block assumes this
        // when it turns AOI off.
        Assert.True(IHypervisorApplication.IsHasADIAcpConnection && IHypervisorApplication.IsHasAOIAcpConnection);
        // Each parent is prepended to its children so the whole tree is flattened and keyed by Id;
        // ToDictionary throws if an id repeats.
        var functions = (await Host.With<IMachineHandler, List<FunctionOptions>>(async h => (await h.GetEnableFunctionAsync()).Data))
            .SelectMany(f => f.children.Prepend(f)).ToDictionary(f => f.Id);
        Assert.Equal("CPU", functions["0-1-0"].Desc);
        var adapted = new[] { "0-0", "0-1-0", "0-1-1", "0-1-2", "0-1-3", "0-1-4", "0-2-0", "0-3-0", "0-3-1", "0-3-2", "0-9-0", "0-9-1", "0-9-2", "0-9-3", "0-9-4" };
        // The adapted ids must match this exact list, in this order.
        Assert.Equal(adapted, functions.Values.Where(f => f.IsAdapter).Select(f => f.Id));
        Assert.All(functions.Values, f => Assert.True(f.IsAuthenticated));

        // With ADI alone, its functions are still flagged; the root and the AOI system ones are not.
        IHypervisorApplication.IsHasAOIAcpConnection = false;
        try
        {
            var adiOnly = (await Host.With<IMachineHandler, List<FunctionOptions>>(async h => (await h.GetEnableFunctionAsync()).Data))
                .SelectMany(f => f.children.Prepend(f)).Where(f => f.IsAdapter).Select(f => f.Id);
            // Example: from the full list, "0-0" and the five ids that start with "0-9" drop out,
            // leaving the nine ids under 0-1, 0-2 and 0-3.
            Assert.Equal(adapted.Where(id => id != "0-0" && !id.StartsWith("0-9")), adiOnly);
        }
        finally
        {
            // The flag is static, so it is reset even when an assertion above fails.
            IHypervisorApplication.IsHasAOIAcpConnection = true;
        }
    }

    [Fact]
    public async Task VirtualTypeVersionsAndSosReport()
    {
        Assert.Equal(SystemVirtualType.TwoVirtual, await Host.With<IMachineHandler, SystemVirtualType>(async h => (await h.GetSystemVirtualType()).Data));
        // Changing this field on StandInAgents.Adi changes what GetSystemVirtualType returns, from
        // TwoVirtual to OneVirtual.
        StandInAgents.Adi.SysInfoVirtualization = VirtualizationType.OneVirtual;
        try
        {
            Assert.Equal(SystemVirtualType.OneVirtual, await Host.With<IMachineHandler, SystemVirtualType>(async h => (await h.GetSystemVirtualType()).Data));
        }
        finally
        {
            StandInAgents.Adi.SysInfoVirtualization = VirtualizationType.TwoVirtual;
        }

        var version = (await Host.With<IMachineHandler, Hypervisor.UserCases.Infrastructure.Results.ResponseBase<SoftVersionDto>>(h => h.SoftVersion())).Data;
        Assert.Equal((Dns.GetHostName(), RuntimeInformation.OSDescription), (version.HostName, version.OS));

        // Counts the files before the call, treating a missing folder as zero; a successful
        // SosReportAsync must add exactly one file.
        var reports = Directory.Exists(StandInAgents.Adi.SosReportFolder) ? Directory.GetFiles(StandInAgents.Adi.SosReportFolder).Length : 0;
        Assert.True(await Host.With<IMachineHandler, bool>(async h => (await h.SosReportAsync()).Data));
        Assert.Equal(reports + 1, Directory.GetFiles(StandInAgents.Adi.SosReportFolder).Length);
    }

    [Fact]
    public async Task LicenceCheckStaysInForce()
    {
        // SysLicenseStatus throws NotSupportedException.
        await Assert.ThrowsAsync<NotSupportedException>(() => Host.With<IMachineHandler, object>(async h => await h.SysLicenseStatus()));
    }

    [Fact]
    public async Task RebootAndShutdownReachTheAgent()
    {
        try
        {
            await Host.With<IMachineHandler, int>(async h => { await h.RebootAsync(); return 0; });
            // SysCtrlRequests[^1] is the most recent request, so each check sees only the call
            // made just before it.
            Assert.Equal(SystemControlType.Reboot, StandInAgents.Aoi.SysCtrlRequests[^1]);
            await Host.With<IMachineHandler, int>(async h => { await h.ShutdownAsync(); return 0; });
            Assert.Equal(SystemControlType.Shutdown, StandInAgents.Aoi.SysCtrlRequests[^1]);
            // Shutdown sets the static IsClosing flag, which the finally clears for later tests.
            Assert.True(IHypervisorApplication.IsClosing);
        }
        finally
        {
            IHypervisorApplication.IsClosing = false;
        }
    }

    [Fact]
    public async Task DualDomainInfoAndDesktopOperate()
    {
        var info = await DomainInfo();
        Assert.Equal(Dns.GetHostName(), info.HostName);
        Assert.NotNull(info.SystemStartTime);
        try
        {
            // The desktop status and enable flag follow the operations: shutdown leaves it enabled
            // but stopped, restart runs it again, start with enable false stops and disables it,
            // and start with enable true brings both back.
            Assert.Equal(0, await Desktop(true, "shutdown"));
            Assert.Equal((false, true), ((await DomainInfo()).DesktopStatus, (await DomainInfo()).DesktopEnable));
            Assert.Equal(0, await Desktop(true, "restart"));
            Assert.True((await DomainInfo()).DesktopStatus);
            Assert.Equal(0, await Desktop(false, "start"));
            Assert.Equal((false, false), ((await DomainInfo()).DesktopStatus, (await DomainInfo()).DesktopEnable));
            Assert.Equal(0, await Desktop(true, "start"));
            Assert.Equal((true, true), ((await DomainInfo()).DesktopStatus, (await DomainInfo()).DesktopEnable));
            // An unknown operation is sent as no command, which the agent refuses.
            Assert.Equal(-1, await Desktop(true, "pause"));

            // A request that fails on its way is answered as a failure too.
            var failing = new DualDomainHandler(null!, Fake<IDesktopService>.With(("SetSystemDesktop", _ => Task.FromException<DesktopOutput>(new AcpRequestFailedException()))),
                Host.Services.GetRequiredService<IStringLocalizer<SharedResources>>(), NullLogger<DualDomainHandler>.Instance);
            // The handler is built by hand with null as its first argument and a Fake desktop
            // service whose SetSystemDesktop faults. The fault comes back as Code -1 with
            // IsSucceed false rather than as an exception.
            var failed = await failing.DesktopOperate(new DesktopOperateRequest { DesktopEnable = true, DesktopOperate = "start" });
            Assert.Equal((-1, false), (failed.Code, failed.Data.IsSucceed));
        }
        finally
        {
            // Leaves the desktop enabled and started, whichever step failed.
            await Desktop(true, "start");
        }
    }
}
