using System.Text.Json;
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;
using Hypervisor.Infrastructure.RemoteServiceCall;
using MetaHypervisor.Core;
using Microsoft.Extensions.DependencyInjection;
using Protos.OS.Diagnosis;

namespace Hypervisor.Infrastructure.Services;

/// <summary>
/// Callback for the "ADI" provider's Diagnosis/AlarmInfoReported push: stores one MesPushData per raised alarm
/// (a threshold alarm as Warning, the SOS report, which carries no alarm code, as Server); a cleared alarm is not
/// a message.
/// </summary>
public class WarningMesHandler(IServiceScopeFactory scopeFactory)
    : MessageHandler<AlarmInfoReported>(report => Save(scopeFactory, report))
{
    private static void Save(IServiceScopeFactory scopeFactory, AlarmInfoReported report)
    {
        using var scope = scopeFactory.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<IHypervisorDbContext>();
        foreach (var alarm in report.AlarmInfo.Where(s => s.Status == AlarmStatus.Alarm))
        {
            // The protocol's alarm codes carry the same names as the monitor targets.
            var target = alarm.AlarmCode == AlarmCode.Unspecified ? MonitorTarget.SosReport : Enum.Parse<MonitorTarget>(alarm.AlarmCode.ToString());
            dbContext.MesPushData.Add(new MesPushData(Guid.NewGuid(), alarm.AlarmData, alarm.AlarmThreshold, target,
                target == MonitorTarget.SosReport ? MesType.Server : MesType.Warning,
                alarm.AlarmTime?.ToDateTime().ToLocalTime() ?? DateTime.Now,
                alarm.Type == AlarmType.Process ? MesFrom.Prosess : MesFrom.System,
                (MonitorCycle)alarm.ContinuousTimes,
                string.IsNullOrEmpty(alarm.AlarmPosition) ? null : JsonSerializer.Serialize(new[] { alarm.AlarmPosition })));
        }
        dbContext.SaveChanges();
    }
}
