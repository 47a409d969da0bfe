using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 路由设置
    /// </summary>
    public class Router
    {

        /// <summary>
        /// Id defaults to a fresh GUID string; Name holds the owning card name.
        /// </summary>
        [Key]
        public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// 网卡名字
        /// </summary>
        [MaxLength(20)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// IP地址
        /// </summary>
        public string Address { get; set; } = string.Empty;
        /// <summary>
        /// 子网掩码
        /// </summary>
        public string NetMask { get; set; } = string.Empty;
        /// <summary>
        /// 网关
        /// </summary>
        public string GateWay { get; set; } = string.Empty;
        /// <summary>
        /// 优先级
        /// </summary>
        public int Point { get; set; }

        public IpV4AddressConfig? IpConfig { get; set; }
    }

}
