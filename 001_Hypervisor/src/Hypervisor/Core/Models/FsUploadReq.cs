namespace Hypervisor.Core.Models
{
    /// <summary>
    /// 文件分片上传请求
    /// </summary>
    public class FsUploadReq
    {
        /// <summary>
        /// 分片
        /// </summary>
        public FsChunk? FileChunk { get; set; }
        /// <summary>
        /// 文件在磁盘中的存储路径
        /// </summary>
        public string? FilePath { get; set; }
        /// <summary>
        /// 操作磁盘的用户
        /// </summary>
        public string? UserName { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public ulong Size { get; set; }
        /// <summary>
        /// 文件整体的md5，为了校验文件
        /// </summary>
        public string? Md5Checksum { get; set; }
    }
    /// <summary>
    /// 分片实体存储了每次传输的一片数据
    /// </summary>
    public class FsChunk
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string? FileName { get; set; }
        /// <summary>
        /// 分片数量
        /// </summary>
        public int ChunkId { get; set; }
        /// <summary>
        /// 分片存储数据
        /// </summary>
        public ICollection<byte>? Data { get; set; }
        /// <summary>
        /// 总分片数量
        /// </summary>
        public int TotalChunks { get; set; }
        /// <summary>
        /// 文件md5
        /// </summary>
        public string? Md5Checksum { get; set; }
        /// <summary>
        /// 磁盘的偏移量,代表当前分片写入的位置，新增属性用于磁盘操作
        /// </summary>
        public ulong Offset { get; set; } = 0;
        /// <summary>
        /// 磁盘分片的大小，新增属性用于磁盘操作
        /// </summary>
        public uint ChunkSize { get; set; } = 0;
    }
}
