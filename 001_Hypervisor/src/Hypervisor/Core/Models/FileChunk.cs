namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 文件分片类，分装每次传输的分片信息
    /// </summary>
    public class FileChunk
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; } = string.Empty;
        /// <summary>
        /// 分片数量
        /// </summary>
        public int ChunkId { get; set; }
        /// <summary>
        /// 分片存储数据
        /// </summary>
        public byte[] Data { get; set; } = [];
        /// <summary>
        /// 总分片数量
        /// </summary>
        public int TotalChunks { get; set; }
        /// <summary>
        /// 文件md5
        /// </summary>
        public string Md5Checksum { get; set; } = string.Empty;
    }
}
