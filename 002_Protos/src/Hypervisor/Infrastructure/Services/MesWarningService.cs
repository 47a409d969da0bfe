/*
 * Reads and writes alarm configuration through the Diagnosis function group of the "ADI" provider,
 * with a 2000 ms wait for each call. Get sends a query and turns each returned alarm config into a
 * WarningConfig. Set builds one AlarmConfig per WarningConfig and sends them all in a single
 * request. ConvertMonitorTarget and Convert map in opposite directions over the same five values,
 * so a new target has to be added to both.
 */
using Hypervisor.Core.LowServices;
using Hypervisor.Infrastructure.RemoteServiceCall;
using Microsoft.Extensions.DependencyInjection;
using Hypervisor.Core.Models;
using Protos;
using Protos.OS.Diagnosis;
using Microsoft.EntityFrameworkCore;
using Enums.Errors;
using Hypervisor.Core.Enums;


namespace Hypervisor.Infrastructure.Services;

public class MesWarningService : IMesWarningService
{
    /// <summary>
    /// The constructor parameter has the same name, which is why the assignment uses this.provider.
    /// </summary>
    readonly IRemoteCallProvider provider;

    public MesWarningService(IServiceProvider provider)
    {
        this.provider = provider.GetRequiredKeyedService<IRemoteCallProvider>("ADI");
    }

    public async Task<List<WarningConfig>> Get()
    {
        // The query request sets only the action; no configs are attached.
        var response = await provider.Request<AlarmConfigRequest, AlarmConfigResponse>(
            AdiIdGroups.FunctionCollention.Diagnosis,
            AdiOffset.DiagnosisOffset.AlarmConfiguration, new()
            {
                Action = Enums.Action.ActionType.TypeQuery
            }, 2000);

        // Any code other than ErrSuccess yields an empty list, so callers cannot tell a failed
        // query from an empty configuration.
        if (response.ErrorCode == Errors.ErrSuccess)
        {
            // An alarm code outside the five mapped values throws ArgumentOutOfRangeException when
            // ToList enumerates, and the whole Get fails. When UpdatedTime is absent, UpdateTime
            // stays null. Otherwise the protobuf Timestamp becomes a UTC DateTime and is shifted
            // to local time.
            return response.AlarmConfig.Select(s => new WarningConfig()
            {
                Cycle = s.ContinuousTimes,
                CycleTime = s.DetectCycle,
                Threshold = s.AlarmThreshold,
                Enable = s.EnableState,
                MonitorTarget = ConvertMonitorTarget(s.AlarmCode),
                UpdateTime = s.UpdatedTime?.ToDateTime().ToLocalTime()
            }).ToList();
        }
        return [];
    }

    /// <summary>
    /// Temperature maps to the CPU temperature alarm; this must mirror Convert in reverse.
    /// </summary>
    MonitorTarget ConvertMonitorTarget(AlarmCode code)
    {
        switch (code)
        {
            case AlarmCode.CpuUsageExceed:
                return MonitorTarget.CpuUsageExceed;
            case AlarmCode.MemoryUsageExceed:
                return MonitorTarget.MemoryUsageExceed;
            case AlarmCode.DiskUsageExceed:
                return MonitorTarget.DiskUsageExceed;
            case AlarmCode.BatteryVoltageExceed:
                return MonitorTarget.BatteryVoltageExceed;
            case AlarmCode.CpuTempExceed:
                return MonitorTarget.CpuTempExceed;
            default:
                // An unmapped code throws rather than falling back to a default target.
                throw new ArgumentOutOfRangeException(nameof(code));
        }
    }

    /// <summary>
    /// An empty list still sends a set request that carries no configs.
    /// </summary>
    public async Task<bool> Set(List<WarningConfig> configs)
    {
        var request = new AlarmConfigRequest
        {
            Action = Enums.Action.ActionType.TypeSet
        };
        // Every target is converted before sending, so one unmapped MonitorTarget throws and
        // nothing reaches the remote side.
        foreach (var config in configs)
        {
            request.Config.Add(new AlarmConfig
            {
                AlarmCode = Convert(config.MonitorTarget),
                AlarmThreshold = config.Threshold,
                ContinuousTimes = config.Cycle,
                DetectCycle = config.CycleTime,
                EnableState = config.Enable,

            }
            );
        }
        var response = await provider.Request<AlarmConfigRequest, AlarmConfigResponse>(
            AdiIdGroups.FunctionCollention.Diagnosis,
            AdiOffset.DiagnosisOffset.AlarmConfiguration, request, 2000);

        // ErrRepeatedAlarmCfg is accepted as success alongside ErrSuccess; every other code
        // returns false.
        return response.ErrorCode == Errors.ErrSuccess || response.ErrorCode == Errors.ErrRepeatedAlarmCfg;
    }

    /// <summary>
    /// Outbound mapping for Set; an unknown target throws ArgumentOutOfRangeException.
    /// </summary>
    AlarmCode Convert(MonitorTarget monitorTarget)
    {
        switch (monitorTarget)
        {
            case MonitorTarget.CpuUsageExceed:
                return AlarmCode.CpuUsageExceed;
            case MonitorTarget.MemoryUsageExceed:
                return AlarmCode.MemoryUsageExceed;
            case MonitorTarget.DiskUsageExceed:
                return AlarmCode.DiskUsageExceed;
            case MonitorTarget.BatteryVoltageExceed:
                return AlarmCode.BatteryVoltageExceed;
            case MonitorTarget.CpuTempExceed:
                return AlarmCode.CpuTempExceed;
            default:
                throw new ArgumentOutOfRangeException(nameof(monitorTarget));
        }
    }


}
