// Stand-in for the ADI agent's diagnosis functions: the alarm configs held in memory (one per alarm code, disabled
// at first), and AlarmInfoReported pushed when an enabled threshold is crossed by the current reading (checked on
// every config set and every CPU, memory, disk or battery read) or the reading comes back (Clear).
using Enums.Action;
using Enums.Errors;
using Google.Protobuf.WellKnownTypes;
using Protos.OS.Diagnosis;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private readonly Dictionary<AlarmCode, AlarmConfig> _diagConfigs = new()
    {
        [AlarmCode.CpuUsageExceed] = new AlarmConfig { AlarmCode = AlarmCode.CpuUsageExceed, AlarmThreshold = 90, DetectCycle = 60, ContinuousTimes = 1 },
        [AlarmCode.MemoryUsageExceed] = new AlarmConfig { AlarmCode = AlarmCode.MemoryUsageExceed, AlarmThreshold = 90, DetectCycle = 60, ContinuousTimes = 1 },
        [AlarmCode.DiskUsageExceed] = new AlarmConfig { AlarmCode = AlarmCode.DiskUsageExceed, AlarmThreshold = 90, DetectCycle = 60, ContinuousTimes = 1 },
        [AlarmCode.BatteryVoltageExceed] = new AlarmConfig { AlarmCode = AlarmCode.BatteryVoltageExceed, AlarmThreshold = 2500, DetectCycle = 60, ContinuousTimes = 1 },
        [AlarmCode.CpuTempExceed] = new AlarmConfig { AlarmCode = AlarmCode.CpuTempExceed, AlarmThreshold = 85, DetectCycle = 60, ContinuousTimes = 1 },
    };

    private readonly HashSet<AlarmCode> _diagRaised = new();

    [Handlers]
    private void DiagnosisHandlers()
    {
        On<AlarmConfigRequest, AlarmConfigResponse>(AdiIdGroups.FunctionCollention.Diagnosis, AdiOffset.DiagnosisOffset.AlarmConfiguration, request =>
        {
            var response = new AlarmConfigResponse();
            lock (_diagConfigs)
            {
                if (request.Action == ActionType.TypeSet)
                {
                    var changed = request.Config.Where(c => !_diagConfigs.TryGetValue(c.AlarmCode, out var held) || !SameAlarmConfig(held, c)).ToList();
                    if (request.Config.Count > 0 && changed.Count == 0)
                    {
                        response.ErrorCode = Errors.ErrRepeatedAlarmCfg;
                    }
                    foreach (var config in changed)
                    {
                        var stored = config.Clone();
                        stored.UpdatedTime = Timestamp.FromDateTime(DateTime.UtcNow);
                        _diagConfigs[config.AlarmCode] = stored;
                        _diagRaised.Remove(config.AlarmCode);
                    }
                }
                response.AlarmConfig.AddRange(_diagConfigs.Values.Select(c => c.Clone()));
            }
            CheckAlarms();
            return response;
        });
    }

    private static bool SameAlarmConfig(AlarmConfig a, AlarmConfig b) =>
        a.AlarmThreshold == b.AlarmThreshold && a.DetectCycle == b.DetectCycle && a.ContinuousTimes == b.ContinuousTimes && a.EnableState == b.EnableState;

    /// <summary>
    /// Compares each enabled config with the current reading (the battery alarms at or below its threshold, the
    /// others at or above) and pushes the alarms raised and cleared since the last check.
    /// </summary>
    private void CheckAlarms()
    {
        var report = new AlarmInfoReported();
        lock (_diagConfigs)
        {
            foreach (var config in _diagConfigs.Values)
            {
                double? reading = config.AlarmCode switch
                {
                    AlarmCode.CpuUsageExceed => CpuLoad("cpu"),
                    AlarmCode.MemoryUsageExceed => MemoryUsage(),
                    AlarmCode.DiskUsageExceed => DiskUsage(),
                    AlarmCode.BatteryVoltageExceed => BatteryVoltage(),
                    AlarmCode.CpuTempExceed => CpuTemperature(),
                    _ => null,
                };
                var crossed = config.EnableState && reading.HasValue && (config.AlarmCode == AlarmCode.BatteryVoltageExceed
                    ? reading <= config.AlarmThreshold
                    : reading >= config.AlarmThreshold);
                if (crossed == _diagRaised.Contains(config.AlarmCode))
                {
                    continue;
                }
                if (crossed)
                {
                    _diagRaised.Add(config.AlarmCode);
                }
                else
                {
                    _diagRaised.Remove(config.AlarmCode);
                }
                report.AlarmInfo.Add(new AlarmInfo
                {
                    AlarmCode = config.AlarmCode,
                    AlarmPosition = "ADI",
                    Status = crossed ? AlarmStatus.Alarm : AlarmStatus.Clear,
                    Type = AlarmType.System,
                    AlarmTime = Timestamp.FromDateTime(DateTime.UtcNow),
                    AlarmData = reading ?? 0,
                    DetectCycle = config.DetectCycle,
                    ContinuousTimes = config.ContinuousTimes,
                    AlarmThreshold = config.AlarmThreshold,
                });
            }
        }
        if (report.AlarmInfo.Count > 0)
        {
            Push(AdiIdGroups.FunctionCollention.Diagnosis, AdiOffset.DiagnosisOffset.AlarmInfoReported, report);
        }
    }
}
