/*
 * Alert targets numbered 1 to 6; Mes and MesPushData switch on them to pick titles and rules.
 */
namespace Hypervisor.Core.Enums;

public enum MonitorTarget
{
    CpuUsageExceed = 1,

    MemoryUsageExceed,

    DiskUsageExceed,

    BatteryVoltageExceed,

    CpuTempExceed,
    
    SosReport,
}
