using System.ComponentModel.DataAnnotations.Schema;
using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Entities;

/// <summary>
/// Same shape and derivation as Mes, kept as a separate entity so pushes are stored apart from the
/// message list.
/// </summary>
public class MesPushData
{
    public Guid Id { get; init; }

    /// <summary>
    /// Three decimal places in storage, so 0.1234 persists as 0.123.
    /// </summary>
    [Column(TypeName = "decimal(18,3)")] public double LastMonitorCycleValue { get; init; }

    public string ChTitle { get; init; }

    public string EnTitle { get; init; }

    public MonitorTarget MonitorTarget { get; init; }

    public MesType MesType { get; init; }

    public bool IsRead { get; set; }

    public DateTime? ReadTime { get; set; }


    public DateTime DataTime { get; init; }

    public DateTime CreateTime { get; init; }

    public DateTime? UpdateTime { get; set; }

    public MesFrom MesFrom { get; init; }

    public MonitorCycle MonitorCycle { get; init; }

    [Column(TypeName = "decimal(18,3)")] public double Threshold { get; init; }
    public WaringRule Rule { get; init; }
    public string? Data { get; init; }


    public MesPushData(Guid id, double lastMonitorCycleValue, double threshold, MonitorTarget monitorTarget,
        MesType mesType, DateTime dataTime, MesFrom mesFrom, MonitorCycle monitorCycle,
        string? data = null)
    {
        Id = id;
        LastMonitorCycleValue = lastMonitorCycleValue;
        MonitorTarget = monitorTarget;
        MesType = mesType;
        DataTime = dataTime;
        // Uses DateTime.Now directly; Mes also converts it to local, which yields the same value.
        CreateTime = DateTime.Now;
        MesFrom = mesFrom;
        MonitorCycle = monitorCycle;
        Threshold = threshold;
        var (chTitle, enTitle) = GetTitle(monitorTarget);
        ChTitle = chTitle;
        EnTitle = enTitle;
        // Rules match Mes: usage at or above, voltage and temperature at or below; SosReport keeps
        // the default 0.
        switch (monitorTarget)
        {
            case MonitorTarget.CpuUsageExceed:
                Rule = WaringRule.GreaterThanOrEqual;
                break;
            case MonitorTarget.MemoryUsageExceed:
                Rule = WaringRule.GreaterThanOrEqual;
                break;
            case MonitorTarget.DiskUsageExceed:
                Rule = WaringRule.GreaterThanOrEqual;
                break;
            case MonitorTarget.BatteryVoltageExceed:
                Rule = WaringRule.LessThanOrEqual;
                break;
            case MonitorTarget.CpuTempExceed:
                Rule = WaringRule.LessThanOrEqual;
                break;
        }

        Data = data;
    }

    /// <summary>
    /// Must stay in step with Mes.GetTitle so both tables show the same titles.
    /// </summary>
    private static (string chTitle, string enTitle) GetTitle(MonitorTarget monitorType)
    {
        var chTitle = String.Empty;
        var enTitle = String.Empty;
        switch (monitorType)
        {
            case MonitorTarget.CpuTempExceed:
                chTitle = "CPU温度报警通知";
                enTitle = "CPU temperature alarm notification";
                break;

            case MonitorTarget.CpuUsageExceed:
                chTitle = "CPU使用率报警通知";
                enTitle = "CPU usage alarm notification";
                break;

            case MonitorTarget.DiskUsageExceed:
                chTitle = "磁盘使用率报警通知";
                enTitle = "Disk usage alarm notification";
                break;

            case MonitorTarget.BatteryVoltageExceed:
                chTitle = "Cmos电池电压报警通知";
                enTitle = "Cmos battery voltage alarm notification";
                break;
            case MonitorTarget.MemoryUsageExceed:
                chTitle = "内存使用率报警通知";
                enTitle = "Memory usage alarm notification";
                break;
            case MonitorTarget.SosReport:
                chTitle = "检测报告生成通知";
                enTitle = "Detection report generated";
                break;
        }

        return (chTitle, enTitle);
    }
}
