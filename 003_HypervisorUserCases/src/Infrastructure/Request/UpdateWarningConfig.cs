/*
 * Request body setting a monitored target, its cycle, a numeric threshold and whether it is
 * enabled.
 */
using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class UpdateWarningConfig
    {
        public MonitorTarget Target { get; set; }

        public MonitorCycle Cycle { get; set; }

        public double Threshold { get; set; }

        public bool Enable { get; set; }
    }
}
