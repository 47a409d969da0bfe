using Hypervisor.Core.Cpu.Services;

namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 虚拟机设备信息
    /// </summary>
    public class VirtMachineInfo
    {
        /// <summary>
        /// 磁盘设备信息
        /// </summary>
        public VirtDiskDevice? DiskDevice { get; set; }
        /// <summary>
        /// CPU设备信息
        /// </summary>
        public CpuInfo CpuInfo { get; set; }
        /// <summary>
        /// 内存设备信息
        /// </summary>
        public VirtMemoryDevice? VirtMemoryDevice { get; set; }
    }
    /// <summary>
    /// Sizes are doubles.
    /// </summary>
    public class VirtDiskDevice
    {
        /// <summary>
        /// 总大小
        /// </summary>
        public double TotalSize { get; set; }
        /// <summary>
        /// 使用的大小
        /// </summary>
        public double UsageSize { get; set; }
    }
    /// <summary>
    /// 内存设备信息
    /// </summary>
    public class VirtMemoryDevice
    {
        /// <summary>
        /// Needed for object initializers; the properties are init-only.
        /// </summary>
        public VirtMemoryDevice()
        {
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="totalSize"></param>
        /// <param name="usageSize"></param>
        public VirtMemoryDevice(double totalSize, double usageSize)
        {
            TotalSize = totalSize;
            UsaegSize = usageSize;
        }
        /// <summary>
        /// 总大小
        /// </summary>
        public double TotalSize { get; init; }
        /// <summary>
        /// 使用的大小
        /// </summary>
        public double UsaegSize { get; init; }
    }
}
