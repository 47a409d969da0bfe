using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Protos.OS.Diagnosis;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The ADI system resource services (memory, CPU, disk, battery, alarm configs) over the stand-in ADI agent.
/// </summary>
public class ResourceServicesTests
{
    [Fact]
    public async Task RealTimeMemoryIsSetWithinItsLimitsAndReset()
    {
        var memory = TestServices.Get<IMemoryService>();
        var info = await memory.GetInfoAsync();
        var limits = await memory.GetDomainMemoryDefaultValueAsync();
        Assert.InRange(limits.value, limits.min, limits.max);
        Assert.True(limits.max < info.TotalSize);

        Assert.False(await memory.SetRealDomainMemoryAsync(limits.max + 1));
        Assert.True(await memory.SetRealDomainMemoryAsync(limits.max));
        var domains = await memory.GetDomainMenoryAsync();
        Assert.Equal((limits.max, info.TotalSize - limits.max, false), (domains.relaMemory, domains.notRelaMemory, domains.initMemery));

        Assert.True(await memory.InItMemoryConfig());
        domains = await memory.GetDomainMenoryAsync();
        Assert.Equal((limits.value, true), (domains.relaMemory, domains.initMemery));
    }

    [Fact]
    public async Task CpuInfoComesFromTheMachineAndRealTimeCoresAreSetThenRead()
    {
        var cpu = TestServices.Get<ICpuService>();
        var info = await cpu.GetCpuAsync();
        Assert.Equal(Environment.ProcessorCount, info.Count);
        Assert.NotEmpty(info.ModelName);

        var isolation = await cpu.GetCpuCoreIsolationAsync();
        Assert.Equal(Environment.ProcessorCount - 1, isolation.MaxIsolatedCpus);
        Assert.DoesNotContain(0, isolation.AvailableCpus);
        Assert.False(await cpu.SetRealCoreAsync([0], []));

        var last = Environment.ProcessorCount - 1;
        Assert.True(await cpu.SetRealCoreAsync([last], [.. Enumerable.Range(0, last)]));
        var cores = await cpu.GetCoresAsync();
        Assert.Equal(Enumerable.Range(0, Environment.ProcessorCount), cores.Select(c => c.CpuId));
        Assert.Equal([last], cores.Where(c => c.IsRealCore).Select(c => c.CpuId));
        Assert.True(await cpu.SetRealCoreAsync([], [.. Enumerable.Range(0, Environment.ProcessorCount)]));
    }

    [Fact]
    public async Task DiskAndBatteryAreRead()
    {
        var drive = new DriveInfo("/");
        var disk = await TestServices.Get<IDiskService>().GetDiskInfoAsync();
        Assert.Equal(drive.TotalSize / 1024, disk.TotalSize);
        Assert.InRange(disk.UsageSize, 1, disk.TotalSize);

        Assert.True(await TestServices.Get<IBatteryService>().Get() > 0);
    }

    [Fact]
    public async Task AlarmConfigsAreSetAndReadBackPerTarget()
    {
        var service = TestServices.Get<IMesWarningService>();
        MonitorTarget[] targets = [MonitorTarget.CpuUsageExceed, MonitorTarget.MemoryUsageExceed, MonitorTarget.DiskUsageExceed,
            MonitorTarget.BatteryVoltageExceed, MonitorTarget.CpuTempExceed];
        var configs = targets.Select(t => new WarningConfig { MonitorTarget = t, Threshold = 1000 + (int)t, Cycle = (uint)t, CycleTime = 60 }).ToList();

        Assert.True(await service.Set(configs));
        var read = await service.Get();
        foreach (var target in targets)
        {
            var config = Assert.Single(read, c => c.MonitorTarget == target);
            Assert.Equal((1000d + (int)target, (uint)target, 60u, false), (config.Threshold, config.Cycle, config.CycleTime, config.Enable));
            Assert.NotNull(config.UpdateTime);
        }
        // The same configs again: the agent reports a repeated config, which counts as success.
        Assert.True(await service.Set(configs));
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => service.Set([new WarningConfig { MonitorTarget = MonitorTarget.SosReport }]));
    }

    [Fact]
    public async Task EnabledThresholdCrossedByTheReadingPushesAnAlarm()
    {
        using var provider = new ADIAcpRemoteCallProvider(NullLogger<AcpRemoteCallProvider>.Instance, new AcpOptions(), new ConfigurationBuilder().Build());
        var alarm = new TaskCompletionSource<AlarmInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
        provider.AddMessageHandler(Protos.AdiIdGroups.FunctionCollention.Diagnosis, Protos.AdiOffset.DiagnosisOffset.AlarmInfoReported,
            new MessageHandler<AlarmInfoReported>(r =>
            {
                foreach (var info in r.AlarmInfo.Where(i => i.AlarmCode == AlarmCode.BatteryVoltageExceed && i.Status == AlarmStatus.Alarm))
                {
                    alarm.TrySetResult(info);
                }
            }));
        var service = TestServices.Get<IMesWarningService>();
        var voltage = (await TestServices.Get<IBatteryService>().Get())!.Value;

        // The battery alarms at or below its threshold (mV).
        var config = new WarningConfig { MonitorTarget = MonitorTarget.BatteryVoltageExceed, Threshold = voltage + 100, Cycle = 1, CycleTime = 60, Enable = true };
        Assert.True(await service.Set([config]));

        var info = await alarm.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal((voltage, voltage + 100), (info.AlarmData, info.AlarmThreshold));
        config.Enable = false;
        Assert.True(await service.Set([config]));
    }
}
