using System.ComponentModel.DataAnnotations;

namespace MetaHypervisor.Core.Entities
{
    /// <summary>
    /// 串口配置
    /// </summary>
    public class SerialPortInfo
    {
        /// <summary>
        /// ID主键
        /// </summary>
        [Key]
        public string Id { get; set; }
        /// <summary>
        /// 串口key
        /// </summary>
        public string? Key { get; set; }
        /// <summary>
        /// 串口类型
        /// </summary>
        public string? Type { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public bool InitStatus { get; set; }


    }
}
