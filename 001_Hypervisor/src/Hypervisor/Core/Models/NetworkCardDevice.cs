using MetaHypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 网络适配器
    /// </summary>
    public class NetworkCardDevice
    {
        /// <summary>
        /// 关键字
        /// </summary>
        public required string Key { get; set; }

        /// <summary>
        /// 设备名
        /// </summary>
        public required string Name { get; set; }

        /// <summary>
        /// 网络接口名称
        /// </summary>
        public required string InterfaceName { get; set; }

        /// <summary>
        /// MAC地址
        /// </summary>
        public required string MAC { get; set; }
        /// <summary>
        /// 网卡状态
        /// </summary>
        public NetworkCardStatus NetworkCardStatus { get; set; }

        /// <summary>
        /// 设备地址
        /// </summary>
        public string? DevicePath { get; set; }

        /// <summary>
        /// IP地址设置模式，静态手动设置或DHCP动态获取
        /// </summary>
        public IpSettingMode IpSettingMode { get; set; }

        /// <summary>
        /// 是否为内部设备（内部设备不能做虚拟机桥接）
        /// </summary>
        public bool IsInternalDevice { get; set; }
    }
}
