namespace Hypervisor.Core.Models
{
    /// <summary>
    /// ErrorCode 0 means the lists are valid; check it before reading them.
    /// </summary>
    public class CpuCoreIsolation
    {
        /// <summary>
        /// 总的可用核
        /// </summary>
        public int TotalCpu { get; set; }
        /// <summary>
        /// 可用于隔离的最大核数（要至少保留一个cpu核）
        /// </summary>
        public int MaxIsolatedCpus { get; set; }
        /// <summary>
        /// 可用于隔离的cpu核心
        /// </summary>
        public List<int> AvailableCpus { get; set; } = [];
        /// <summary>
        /// 不支持的cpu核标号
        /// </summary>
        public List<int> UnSupportedCpus { get; set; } = [];
        /// <summary>
        /// 函数返回值 0 成功 1数据库中获取失败 2本地数据读取失败
        /// </summary>
        public int ErrorCode { get; set; }
    }
}
