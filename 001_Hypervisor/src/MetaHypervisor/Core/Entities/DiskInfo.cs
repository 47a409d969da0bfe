using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// Id defaults to a fresh GUID string, so each new instance gets its own key unless one is
    /// assigned.
    /// </summary>
    public class DiskInfo
    {
         /// <summary>
         /// 磁盘ID
         /// </summary>
         [Key]
         public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// 磁盘大小
        /// </summary>
        public ulong Size { get; set; }
        /// <summary>
        /// 磁盘模式
        /// </summary>
        public string Mode { get; set; } = string.Empty;
        /// <summary>
        /// 磁盘供应商
        /// </summary>
        public string Vendor { get; set; } = string.Empty;
        /// <summary>
        /// 磁盘描述
        /// </summary>
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// 磁盘版本
        /// </summary>
        public string Version { get; set; } = string.Empty;
        /// <summary>
        /// 磁盘序列号
        /// </summary>
        public string SerialNumber { get; set; } = string.Empty;
    }

}
