namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 内存设备信息
    /// </summary>
    public class MemoryDevice
    {
        /// <summary>
        /// TotalSize is an int while usage is a double, so the two can differ in precision.
        /// </summary>
        public MemoryDevice(string type, int totalSize, double usageSize)
        {
            Type = type;
            TotalSize = totalSize;
            UsaegSize = usageSize;
        }
        /// <summary>
        /// 内存类型
        /// </summary>
        public string Type { get; init; } = string.Empty;
        /// <summary>
        /// 总大小
        /// </summary>
        public int TotalSize { get; init; }
        /// <summary>
        /// 使用大小
        /// </summary>
        public double UsaegSize { get; init; }
    }
}
