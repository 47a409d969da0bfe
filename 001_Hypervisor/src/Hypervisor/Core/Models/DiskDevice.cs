namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 磁盘设备信息
    /// </summary>
    public class DiskDevice
    {
        /// <summary>
        /// 总大小
        /// </summary>
        public long TotalSize { get; set; }
        /// <summary>
        /// 使用的大小
        /// </summary>
        public long UsageSize { get; set; }
    }
}
