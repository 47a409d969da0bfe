using Hypervisor.Core.Enums;

namespace Hypervisor.Core.Models
{
    /// <summary>
    /// PCIe设备
    /// </summary>
    public class PcieDevice
    {
        /// <summary>
        /// Parameterless constructor leaves the string properties null.
        /// </summary>
        public PcieDevice()
        {
        }
        /// <summary>
        /// 新建一个PcieDevice对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="path"></param>
        /// <param name="parent"></param>
        /// <param name="description"></param>
        /// <param name="canPassthrough"></param>
        /// <param name="deviceType"></param>
        /// <param name="pcieDeviceType"></param>
        /// <param name="iommuGroupNum"></param>
        /// <param name="isLost"></param>
        public PcieDevice(string key, string name, string path,
            string parent, string description, bool canPassthrough,
            DeviceType deviceType, PcieDeviceType pcieDeviceType, int iommuGroupNum, bool isLost)
        {
            // Exists and IsPassthrough are not set here and start as false.
            Key = key;
            Name = name;
            Path = path;
            Parent = parent;
            Description = description;
            DeviceType = deviceType;
            PcieDeviceType = pcieDeviceType;
            CanPassthrough = canPassthrough;
            IommuGroupNum = iommuGroupNum;
            IsLost = isLost;
        }
        /// <summary>
        /// 设备关键字
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 设备名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Vfio父设备
        /// </summary>
        public string Parent { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 是否存在
        /// </summary>
        public bool Exists { get; set; }

        /// <summary>
        /// 硬件类型
        /// </summary>
        public PcieDeviceType PcieDeviceType { get; set; }

        /// <summary>
        /// 用于存储设备类型
        /// </summary>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// 判断此设备是否已经被直通
        /// </summary>
        public bool IsPassthrough { get; set; }

        /// <summary>
        /// 判断此设备是否可以直通
        /// </summary>
        public bool CanPassthrough { get; set; }

        /// <summary>
        /// 组ID
        /// </summary>
        public int IommuGroupNum { get; set; }

        /// <summary>
        /// 判断此PCIe设备是否已经丢失
        /// </summary>
        public bool IsLost { get; set; }
    }
}
