namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// 主机名
        /// </summary>
        public required string HostName { get; set; }

        /// <summary>
        /// 机器类型
        /// </summary>
        public required string MachineType { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        public required string SerialNumber { get; set; }

        /// <summary>
        /// 启动时间
        /// </summary>
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// BIOS
        /// </summary>
        public string? Bios { get; set; }
    }
}
