using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 配置IP地址
    /// </summary>
    public class IpAddress
    {
        /// <summary>
        /// Id defaults to a fresh GUID string. Name holds the owning card name, as set by
        /// NetworkCardConfig.SetIPV4Address.
        /// </summary>
        [Key]
        public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// IP地址名称
        /// </summary>
        [MaxLength(20)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// IP地址
        /// </summary>
        [MaxLength(30)]
        public string Address { get; set; } = "127.0.0.1";
        /// <summary>
        /// 子网掩码
        /// </summary>
        [MaxLength(30)]
        public string Netmask { get; set; } = "255.255.255.0";
        /// <summary>
        /// IP配置
        /// </summary>
        public IpV4AddressConfig? IpConfig { get; set; }
    }

}
