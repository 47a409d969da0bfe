/*
 * Drives IMesHandler end to end. Each call resolves the handler or the database context from
 * WebHost.Instance through With. Seed writes push-data rows straight into the database. List wraps
 * GetMesListAsync with a window that starts at the given day and ends one day later. Every test
 * shares one host and one database, so tests that change push or warning configs put them back in
 * finally blocks. The alarm and report tests poll the list, because their messages appear only
 * after the monitoring side reacts.
 */
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.UserCases.Features.Mes;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using MetaHypervisor.Core;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The MES jobs on the program's own container and database; each test's messages lie on a day of their own.
/// </summary>
public class MesHandlerTests
{
    /// <summary>
    /// The handler is resolved anew for every call, so a test never keeps a handler between steps.
    /// </summary>
    private static Task<T> Mes<T>(Func<IMesHandler, Task<T>> job) => WebHost.Instance.With(job);

    /// <summary>
    /// Seed builds one MesPushData per tuple, each with a fresh Guid, origin System and cycle
    /// Cycle3. The alarm time is the day plus the tuple's index in hours, so three rows land at
    /// +0h, +1h and +2h. That spacing fixes the newest-first order and the time-bound cases
    /// asserted later.
    /// </summary>
    private static async Task<List<Guid>> Seed(DateTime day, params (MonitorTarget target, MesType type, double value, double threshold)[] rows)
    {
        var data = rows.Select((r, i) => new MesPushData(Guid.NewGuid(), r.value, r.threshold, r.target, r.type, day.AddHours(i), MesFrom.System, MonitorCycle.Cycle3)).ToList();
        // All rows go in through one SaveChangesAsync. The returned count is ignored.
        await WebHost.Instance.With<IHypervisorDbContext, int>(db =>
        {
            db.MesPushData.AddRange(data);
            return db.SaveChangesAsync();
        });
        // The ids come from the entities built above, so ids[i] always belongs to the i-th tuple.
        return data.ConvertAll(d => d.Id);
    }

    /// <summary>
    /// The query window runs from day to day plus one, so only rows seeded on that day match.
    /// Paging, list type, message type and title go through unchanged, and only Data is returned.
    /// </summary>
    private static Task<MesPageDto> List(DateTime day, MesListType listType = MesListType.All, int page = 1, int size = 10, MesType? type = null, string? title = null) =>
        Mes(async h => (await h.GetMesListAsync(new GetMesListReqest
        {
            StartTime = day, EndTime = day.AddDays(1), MesListType = listType, IndexPage = page, PageSize = size, MesType = type, Title = title,
        })).Data);

    [Fact]
    public async Task PushConfigsAreTheSeededOnes()
    {
        var configs = (await Mes(h => h.GetMesPushConfigListAsync())).Data;
        // The test expects exactly the configs with ids 2 and 3 in the database, both set to
        // in-station only with email off.
        Assert.Equal([(2, MesType.Warning, true, false), (3, MesType.Server, true, false)],
            configs.OrderBy(c => c.Id).Select(c => (c.Id, c.MesType, c.IsInStation, c.IsEmail)));
    }

    [Fact]
    public async Task PushConfigUpdateChangesOnlyTheDifferingOnes()
    {
        // The three requests cover three cases. Id 3 differs from what is stored (email on, cycle
        // H8). Id 2 equals the stored config. Id 99 does not exist. The whole call must still
        // report success.
        var changed = await Mes(h => h.UpdateMesPushConfigAsync([
            new UpdateMesPushConfig { Id = 3, IsInStation = true, IsEmail = true, Cycle = MesPushCycle.H8 },
            new UpdateMesPushConfig { Id = 2, IsInStation = true, IsEmail = false, Cycle = MesPushCycle.All },
            new UpdateMesPushConfig { Id = 99, IsEmail = true, Cycle = MesPushCycle.H1 }]));
        try
        {
            Assert.True(changed.Data.IsSucceed);
            var configs = (await Mes(h => h.GetMesPushConfigListAsync())).Data.OrderBy(c => c.Id).ToList();
            // UpdateTime is set only on the row that was written. It stays null for id 2, whose
            // request matched the stored values, and the unknown id changes nothing.
            Assert.Equal([(2, false, MesPushCycle.All, false), (3, true, MesPushCycle.H8, true)],
                configs.Select(c => (c.Id, c.IsEmail, c.Cycle, c.UpdateTime != null)));
        }
        finally
        {
            // Puts id 3 back to in-station only with cycle All, as PushConfigsAreTheSeededOnes
            // expects. IsEmail is left at its default of false.
            await Mes(h => h.UpdateMesPushConfigAsync([new UpdateMesPushConfig { Id = 3, IsInStation = true, Cycle = MesPushCycle.All }]));
        }
    }

    [Fact]
    public async Task ListPagesNewestFirstWithBatteryInVolts()
    {
        var day = new DateTime(2001, 1, 1);
        // Battery rows are stored in millivolts, here 2400 and 2500. Disk usage is stored as
        // given.
        var ids = await Seed(day, (MonitorTarget.DiskUsageExceed, MesType.Warning, 95.5, 90),
            (MonitorTarget.BatteryVoltageExceed, MesType.Warning, 2400, 2500), (MonitorTarget.SosReport, MesType.Server, 0, 0));

        // Page 1 of size 2 holds the two newest of the three rows: ids[2] at +2h, then ids[1] at
        // +1h.
        var first = await List(day, size: 2);
        Assert.Equal(3, first.Total);
        Assert.Equal([ids[2], ids[1]], first.MesList.Select(m => m.Id));
        Assert.Equal(("Cmos battery voltage alarm notification", "BatteryVoltageExceed", "Warning", day.AddHours(1)),
            (first.MesList[1].EnTitle, first.MesList[1].MonitorTarget, first.MesList[1].MesType, first.MesList[1].AlarmTime));
        // MonitorCycle packs the cycle, the value and the threshold. For the battery both numbers
        // come back divided by 1000, so 2400 and 2500 become 2.4 and 2.5.
        Assert.Equal([MonitorCycle.Cycle3, 2.4, 2.5], first.MesList[1].MonitorCycle);

        var second = await List(day, page: 2, size: 2);
        // Page 2 holds only the oldest row, while Total still counts all three.
        Assert.Equal((3, ids[0]), (second.Total, second.MesList.Single().Id));
        // Values of non-battery targets pass through unchanged.
        Assert.Equal([MonitorCycle.Cycle3, 95.5, 90d], second.MesList[0].MonitorCycle);

        // Page and size below 1 fall back to page 1 of 10.
        Assert.Equal(3, (await List(day, page: 0, size: 0)).MesList.Count);
    }

    [Fact]
    public async Task ListFiltersByTypeTitleAndTime()
    {
        var day = new DateTime(2001, 1, 2);
        var ids = await Seed(day, (MonitorTarget.CpuUsageExceed, MesType.Warning, 99, 90), (MonitorTarget.SosReport, MesType.Server, 0, 0));

        // The type filter leaves only the Server row.
        Assert.Equal([ids[1]], (await List(day, type: MesType.Server)).MesList.Select(m => m.Id));
        // The title filter matches a part of the English title.
        Assert.Equal([ids[0]], (await List(day, title: "CPU usage")).MesList.Select(m => m.Id));
        // The same filter also matches a part of the Chinese title, here the one the SosReport row
        // carries.
        Assert.Equal([ids[1]], (await List(day, title: "检测报告")).MesList.Select(m => m.Id));
        // Both bounds are inclusive.
        var late = await Mes(h => h.GetMesListAsync(new GetMesListReqest { StartTime = day.AddHours(1), EndTime = day.AddHours(1) }));
        // With StartTime and EndTime both at +1h, the row stamped at exactly +1h is still
        // returned.
        Assert.Equal([ids[1]], late.Data.MesList.Select(m => m.Id));
        // Without StartTime only the upper bound applies, so rows from other tests may show up.
        // That is why PageSize is 100 and the checks use Contains rather than Equal. The row at
        // exactly the day is inside the bound, and the +1h row is outside it.
        var early = await Mes(h => h.GetMesListAsync(new GetMesListReqest { EndTime = day, PageSize = 100 }));
        Assert.Contains(ids[0], early.Data.MesList.Select(m => m.Id));
        Assert.DoesNotContain(ids[1], early.Data.MesList.Select(m => m.Id));
    }

    [Fact]
    public async Task MarkReadSplitsTheReadAndUnreadLists()
    {
        var day = new DateTime(2001, 1, 3);
        var ids = await Seed(day, (MonitorTarget.MemoryUsageExceed, MesType.Warning, 95, 90), (MonitorTarget.DiskUsageExceed, MesType.Warning, 95, 90));

        // An unknown id alongside a known one still gives success. Only the known row is marked.
        Assert.True((await Mes(h => h.PutReadTag([ids[0], Guid.NewGuid()]))).Data.IsSucceed);
        Assert.Equal([ids[0]], (await List(day, MesListType.Read)).MesList.Select(m => m.Id));
        Assert.Equal([ids[1]], (await List(day, MesListType.UnRead)).MesList.Select(m => m.Id));
        Assert.True((await List(day, MesListType.Read)).MesList[0].IsRead);
        // Reading the entity directly confirms that marking a message also sets its ReadTime.
        var readTime = await WebHost.Instance.With<IHypervisorDbContext, DateTime?>(db =>
            Task.FromResult(db.MesPushData.Single(m => m.Id == ids[0]).ReadTime));
        Assert.NotNull(readTime);
        // A list type outside the defined enum values throws, instead of falling back to All.
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => List(day, (MesListType)3));
    }

    [Fact]
    public async Task DeleteRemovesOnlyTheGivenMessages()
    {
        var day = new DateTime(2001, 1, 4);
        var ids = await Seed(day, (MonitorTarget.MemoryUsageExceed, MesType.Warning, 95, 90), (MonitorTarget.DiskUsageExceed, MesType.Warning, 95, 90));

        // As with marking, an unknown id beside a real one does not make the delete fail.
        Assert.True((await Mes(h => h.DeleteMes([ids[1], Guid.NewGuid()]))).Data.IsSucceed);
        var left = await List(day);
        Assert.Equal((1, ids[0]), (left.Total, left.MesList.Single().Id));
    }

    [Fact]
    public async Task WarningConfigsReachTheAgentAndComeBack()
    {
        // Battery thresholds are given in volts here. MesTests shows the volts going to the
        // service as millivolts.
        var put = await Mes(h => h.PutMesWarningConfigAsync([
            new UpdateWarningConfig { Target = MonitorTarget.BatteryVoltageExceed, Cycle = MonitorCycle.Cycle5, Threshold = 2.6 },
            new UpdateWarningConfig { Target = MonitorTarget.CpuTempExceed, Cycle = MonitorCycle.Cycle10, Threshold = 80 }]));
        try
        {
            Assert.True(put.Data.IsSucceed);
            var got = (await Mes(h => h.GetMesWarningConfigAsync())).Data.ToDictionary(c => c.Target);
            // All five warning targets come back, not just the two put here.
            Assert.Equal(5, got.Count);
            var battery = got[MonitorTarget.BatteryVoltageExceed];
            // The threshold is rounded because it is multiplied by 1000 and divided again in
            // floating point. The rule follows from the target, and Enable is false because the
            // request left it unset.
            Assert.Equal((2.6, MonitorCycle.Cycle5, WaringRule.LessThanOrEqual, false), (Math.Round(battery.Threshold, 6), battery.Cycle, battery.Rule, battery.Enable));
            Assert.NotNull(battery.UpdateTime);
            var temp = got[MonitorTarget.CpuTempExceed];
            Assert.Equal((80d, MonitorCycle.Cycle10, WaringRule.GreaterThanOrEqual), (temp.Threshold, temp.Cycle, temp.Rule));
            // Disk usage gets GreaterThanOrEqual without ever being put, which shows the rule
            // comes from the target alone.
            Assert.Equal(WaringRule.GreaterThanOrEqual, got[MonitorTarget.DiskUsageExceed].Rule);

            // The same configs again: the agent reports a repeated config, which counts as success.
            Assert.True((await Mes(h => h.PutMesWarningConfigAsync([
                new UpdateWarningConfig { Target = MonitorTarget.BatteryVoltageExceed, Cycle = MonitorCycle.Cycle5, Threshold = 2.6 }]))).Data.IsSucceed);
            // SosReport has no warning rule, so a config for it throws.
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Mes(h => h.PutMesWarningConfigAsync([new UpdateWarningConfig { Target = MonitorTarget.SosReport }])));
        }
        finally
        {
            // Writes back Cycle1 with 2.5 V for the battery and 85 for CPU temperature, the values
            // this test assumes other tests expect.
            await Mes(h => h.PutMesWarningConfigAsync([
                new UpdateWarningConfig { Target = MonitorTarget.BatteryVoltageExceed, Cycle = MonitorCycle.Cycle1, Threshold = 2.5 },
                new UpdateWarningConfig { Target = MonitorTarget.CpuTempExceed, Cycle = MonitorCycle.Cycle1, Threshold = 85 }]));
        }
    }

    [Fact]
    public async Task CrossedThresholdBecomesAnUnreadMessage()
    {
        // The one-second margin lets an alarm stamped at the very start of the test still fall
        // inside the window.
        var since = DateTime.Now.AddSeconds(-1);
        // Disk usage uses GreaterThanOrEqual, so a 0.01 threshold is crossed by almost any
        // reading, and an alarm should be raised within one Cycle1 period.
        await Mes(h => h.PutMesWarningConfigAsync([new UpdateWarningConfig { Target = MonitorTarget.DiskUsageExceed, Cycle = MonitorCycle.Cycle1, Threshold = 0.01, Enable = true }]));
        try
        {
            MesDto? alarm = null;
            // Polls up to 50 times at 100 ms, about five seconds in all, for an unread disk alarm
            // newer than since.
            for (var i = 0; i < 50 && alarm == null; i++)
            {
                await Task.Delay(100);
                alarm = (await Mes(h => h.GetMesListAsync(new GetMesListReqest { StartTime = since, Title = "Disk usage", MesListType = MesListType.UnRead })))
                    .Data.MesList.FirstOrDefault();
            }
            Assert.NotNull(alarm);
            // Title holds the Chinese title. MesType and MonitorTarget come back as enum names in
            // strings.
            Assert.Equal(("磁盘使用率报警通知", "Warning", "DiskUsageExceed", false), (alarm.Title, alarm.MesType, alarm.MonitorTarget, alarm.IsRead));
            Assert.Equal(MonitorCycle.Cycle1, alarm.MonitorCycle[0]);
            // The measured value is at least the threshold, as the GreaterThanOrEqual rule
            // requires.
            Assert.True((double)alarm.MonitorCycle[1] >= 0.01);
            Assert.Equal(0.01, alarm.MonitorCycle[2]);

            // The same alarm then goes through the read and delete paths, so the generated message
            // does not linger for later queries.
            await Mes(h => h.PutReadTag([alarm.Id]));
            var read = await Mes(h => h.GetMesListAsync(new GetMesListReqest { StartTime = since, Title = "Disk usage", MesListType = MesListType.Read }));
            Assert.Contains(alarm.Id, read.Data.MesList.Select(m => m.Id));
            await Mes(h => h.DeleteMes([alarm.Id]));
            var all = await Mes(h => h.GetMesListAsync(new GetMesListReqest { StartTime = since, Title = "Disk usage" }));
            Assert.DoesNotContain(alarm.Id, all.Data.MesList.Select(m => m.Id));
        }
        finally
        {
            // Sets the threshold back to 90. Enable is left at its default.
            await Mes(h => h.PutMesWarningConfigAsync([new UpdateWarningConfig { Target = MonitorTarget.DiskUsageExceed, Cycle = MonitorCycle.Cycle1, Threshold = 90 }]));
        }
    }

    [Fact]
    public async Task SosReportBecomesAServerMessageWithItsFile()
    {
        var since = DateTime.Now.AddSeconds(-1);
        // SosReportAsync only starts the report. The Server message appears later, hence the
        // polling below.
        Assert.True(await WebHost.Instance.With<ISystemInfoService, bool>(s => s.SosReportAsync()));
        MesDto? report = null;
        for (var i = 0; i < 50 && report == null; i++)
        {
            await Task.Delay(100);
            report = (await Mes(h => h.GetMesListAsync(new GetMesListReqest { StartTime = since, MesType = MesType.Server }))).Data.MesList.FirstOrDefault();
        }
        Assert.NotNull(report);
        Assert.Equal(("Detection report generated", "SosReport"), (report.EnTitle, report.MonitorTarget));
        // The message's single Data entry is the path of the report file, which must exist on
        // disk.
        Assert.True(File.Exists(report.Data!.Single()!.ToString()));
        // Deleted so later Server-type queries do not find this report.
        await Mes(h => h.DeleteMes([report.Id]));
    }
}
