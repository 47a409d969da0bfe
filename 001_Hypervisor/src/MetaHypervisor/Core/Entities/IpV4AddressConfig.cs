using MetaHypervisor.Core.Enums;
using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// IPV4配置
    /// </summary>
    public class IpV4AddressConfig
    {
        /// <summary>
        /// 网卡名字
        /// </summary>
        [Key]
        [MaxLength(20)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 网关
        /// </summary>
        [MaxLength(20)]
        public string Gateway { get; set; } = string.Empty;
        /// <summary>
        /// Ip地址的类型，手动给还是动态获取
        /// </summary>
        public IpSettingMode Mode { get; set; }
        /// <summary>
        /// IP地址列表
        /// </summary>
        [MaxLength(30)]
        public List<IpAddress> Addresses { get; set; } = new List<IpAddress>();
        /// <summary>
        /// 路由列表
        /// </summary>
        public List<Router> Routers { get; set; } = new List<Router>();
        /// <summary>
        /// DNS服务器
        /// </summary>
        public List<string> Dns { get; set; } = new List<string>();
        /// <summary>
        /// Navigation to the owning card; Name here is the key and is limited to 20 characters, the
        /// same as the card name.
        /// </summary>
        public NetworkCardConfig? NetworkCardConfig { get; set; }
    }

}
