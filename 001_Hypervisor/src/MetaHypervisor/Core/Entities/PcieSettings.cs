using Microsoft.EntityFrameworkCore;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 查询条件，只能通过key查询
    /// </summary>
    [PrimaryKey(nameof(Key))]
    public class PcieSettings
    {
        /// <summary>
        /// 新建默认配置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pciePath"></param>
        /// <param name="isPassthrough"></param>
        public PcieSettings(string key, string pciePath, bool isPassthrough, string deviceDescription)
        {
            // DeviceId is not set here and keeps its empty default.
            Key = key;
            PciePath = pciePath;
            IsPassthrough = isPassthrough;
            DeviceDescription = deviceDescription;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pciePath"></param>
        /// <param name="isPassthrough"></param>
        /// <returns></returns>
        public PcieSettings Update(string key, string pciePath, bool isPassthrough, string deviceDescription)
        {
            // Update can change Key, which is the primary key; Entity Framework Core does not
            // allow changing the key of a tracked entity.
            Key = key;
            PciePath = pciePath;
            IsPassthrough = isPassthrough;
            DeviceDescription = deviceDescription;
            return this;
        }

        /// <summary>
        /// 只更新PCIE直通状态
        /// </summary>
        /// <param name="isPassthrough"></param>
        /// <returns></returns>
        public PcieSettings SetIsPassthrough(bool isPassthrough)
        {
            IsPassthrough = isPassthrough;
            return this;
        }

        /// <summary>
        /// Parameterless constructor for Entity Framework Core materialization.
        /// </summary>
        private PcieSettings()
        { }

        /// <summary>
        /// PCIE设备
        /// </summary>
        public string Key { get; private set; } = string.Empty;
    

        /// <summary>
        /// PCIe设备的地址
        /// </summary>
        public string PciePath { get; set; } = string.Empty;

        /// <summary>
        /// 设备ID
        /// </summary>
        public string DeviceId { get; set; } = string.Empty;

        /// <summary>
        /// 设备描述
        /// </summary>
        public string DeviceDescription { get; set; } = string.Empty;

        /// <summary>
        /// 是否设置为PCIe直通，默认为 false
        /// </summary>
        public bool IsPassthrough { get; set; }
    }
}
