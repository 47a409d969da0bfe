using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    /// <summary>
    /// Cycle counts how many times usage goes over the threshold, and CycleTime is the length of
    /// each cycle in seconds.
    /// </summary>
    public class WarningConfig
    {
        /// <summary>
        /// 监控对象
        /// </summary>
        public MonitorTarget MonitorTarget { get; set; }
        /// <summary>
        /// cpu利用率的阈值
        /// </summary>
        public double Threshold { get; set; }
        /// <summary>
        /// 利用率超过阈值的次数
        /// </summary>
        public uint Cycle { get; set; }
        /// <summary>
        /// 每个周期的时间（s）
        /// </summary>
        public uint CycleTime { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public bool Enable { get; set; }
    }
}
