using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 产品信息
    /// </summary>
    public class ProductInfo
    {

        /// <summary>
        /// Uuid is the key and defaults to empty, so the caller has to give each product a distinct
        /// value.
        /// </summary>
        [Key]
        public string Uuid { get; set; } = string.Empty;
        /// <summary>
        /// 系列
        /// </summary>
        public string Family { get; set; } = string.Empty;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNumber { get; set; } = string.Empty;
        /// <summary>
        /// SKU
        /// </summary>
        public string Sku { get; set; } = string.Empty;
        /// <summary>
        /// 版本
        /// </summary>
        public string Version { get; set; } = string.Empty;
        /// <summary>
        /// 供应商
        /// </summary>
        public string Vendor { get; set; }= string.Empty;
    }

}
