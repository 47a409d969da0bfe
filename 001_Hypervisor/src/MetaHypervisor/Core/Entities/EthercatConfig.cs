using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 配置EtherCAT数据采集
    /// </summary>
    public class EthercatConfig
    {
        /// <summary>
        /// 网卡名字
        /// </summary>
        [Key]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 开启状态
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// 绑定进程
        /// </summary>
        public string Bind { get; set; } = "none";
        /// <summary>
        /// 缓存大小
        /// </summary>
        public string CacheValue { get; set; } = 13.ToString();
        /// <summary>
        /// Navigation back to the network card; NetworkCardConfig.SetEtherCAT creates this record
        /// with Name equal to the card name.
        /// </summary>
        public NetworkCardConfig? IpConfig { get; set; }
    }

}
