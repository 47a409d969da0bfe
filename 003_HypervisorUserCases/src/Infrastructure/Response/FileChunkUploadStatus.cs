namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// State of one uploaded chunk.
/// </summary>
public class FileChunkUploadStatus
{
    public int ChunkId { get; set; }

    public ulong Offset { get; set; }

    public uint ChunkSize { get; set; }

    public bool Success { get; set; }

    public string Message { get; set; }
}
