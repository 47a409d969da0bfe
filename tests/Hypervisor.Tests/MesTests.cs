/*
 * Unit-tests message models and MesHandler's warning-config mapping without the web host. It
 * covers equality between an update request and a stored push config, and the titles and rules
 * that MesPushData and Mes derive from MonitorTarget. It also checks a volt-to-millivolt round
 * trip through a Fake IMesWarningService backed by a plain list. MesHandler gets null for its
 * first dependency, so only the warning-config methods may be called on it.
 */
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Features.Mes;
using Hypervisor.UserCases.Infrastructure.Request;
using Xunit;

namespace Hypervisor.Tests;

public class MesTests
{
    [Fact]
    public void PushConfigRequestDiffersOnlyByIdChannelsAndCycle()
    {
        var stored = new MesPushConfig(2, MesType.Warning, true, false, MesPushCycle.All);
        var same = new UpdateMesPushConfig { Id = 2, IsInStation = true, IsEmail = false, Cycle = MesPushCycle.All };
        // Equality compares Id, IsInStation, IsEmail and Cycle. Each false case below changes
        // exactly one of them, and null is never equal.
        Assert.True(same.Equals(stored));
        Assert.False(same.Equals(null));
        Assert.False(new UpdateMesPushConfig { Id = 3, IsInStation = true, Cycle = MesPushCycle.All }.Equals(stored));
        Assert.False(new UpdateMesPushConfig { Id = 2, IsInStation = true, IsEmail = true, Cycle = MesPushCycle.All }.Equals(stored));
        Assert.False(new UpdateMesPushConfig { Id = 2, IsInStation = true, Cycle = MesPushCycle.H8 }.Equals(stored));
    }

    [Fact]
    public void AlarmTitleAndRuleComeFromTheTarget()
    {
        // Only the target varies between calls, so any difference in Rule or titles comes from the
        // target.
        MesPushData Push(MonitorTarget t) => new(Guid.NewGuid(), 90, 80, t, MesType.Warning, DateTime.Now, default, MonitorCycle.Cycle1);

        Assert.Equal(WaringRule.GreaterThanOrEqual, Push(MonitorTarget.DiskUsageExceed).Rule);
        var battery = Push(MonitorTarget.BatteryVoltageExceed);
        Assert.Equal((WaringRule.LessThanOrEqual, "Cmos battery voltage alarm notification"), (battery.Rule, battery.EnTitle));
        var report = Push(MonitorTarget.SosReport);
        // SosReport has no warning rule, so Rule is the enum's zero value. A new push starts
        // unread.
        Assert.Equal(((WaringRule)0, "检测报告生成通知"), (report.Rule, report.ChTitle));
        Assert.False(report.IsRead);

        // Mes takes the same arguments and derives its rule and title from the target in the same
        // way.
        var mes = new Mes(Guid.NewGuid(), 90, 80, MonitorTarget.CpuUsageExceed, MesType.Warning, DateTime.Now, default, MonitorCycle.Cycle1);
        Assert.Equal((WaringRule.GreaterThanOrEqual, "CPU usage alarm notification"), (mes.Rule, mes.EnTitle));
    }

    [Fact]
    public async Task WarningConfigsRoundTripWithBatteryInMillivolts()
    {
        var store = new List<WarningConfig>();
        // Set appends the list it receives to store, and Get returns that same list. Get therefore
        // sees exactly what PutMesWarningConfigAsync converted.
        var service = Fake<IMesWarningService>.With(
            ("Set", a => { store.AddRange((List<WarningConfig>)a[0]!); return Task.FromResult(true); }),
            ("Get", _ => Task.FromResult(store)));
        var handler = new MesHandler(null!, service);

        var put = await handler.PutMesWarningConfigAsync([
            new UpdateWarningConfig { Target = MonitorTarget.BatteryVoltageExceed, Cycle = MonitorCycle.Cycle5, Threshold = 3.3, Enable = true },
            new UpdateWarningConfig { Target = MonitorTarget.CpuTempExceed, Cycle = MonitorCycle.Cycle10, Threshold = 85 }]);
        Assert.True(put.Data.IsSucceed);
        // The battery's 3.3 V is stored as 3300. CPU temperature stays 85. Cycle5 and Cycle10
        // become 5 and 10, and CycleTime is 60 for both.
        Assert.Equal([(3300d, 5u, 60u), (85d, 10u, 60u)], store.Select(c => (Math.Round(c.Threshold, 6), c.Cycle, c.CycleTime)));

        var got = (await handler.GetMesWarningConfigAsync()).Data;
        // Get divides the battery value back to volts and fills Rule from the target. Rounding
        // absorbs the floating-point error of multiplying by 1000 and dividing again.
        Assert.Equal((3.3, WaringRule.LessThanOrEqual, MonitorCycle.Cycle5, true), (Math.Round(got[0].Threshold, 6), got[0].Rule, got[0].Cycle, got[0].Enable));
        Assert.Equal((85d, WaringRule.GreaterThanOrEqual), (got[1].Threshold, got[1].Rule));

        store.Add(new WarningConfig { MonitorTarget = MonitorTarget.SosReport });
        // A stored SosReport entry has no warning mapping, so Get throws.
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(handler.GetMesWarningConfigAsync);
    }
}
