using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One alarm threshold and the rule it is checked by.
/// </summary>
public class WarningConfigDto
{
    public MonitorTarget Target { get; set; }

    public MonitorCycle Cycle { get; set; }

    public double Threshold { get; set; }

    public bool Enable { get; set; }

    public WaringRule Rule { get; set; }

    public DateTime? UpdateTime { get; set; }
}
