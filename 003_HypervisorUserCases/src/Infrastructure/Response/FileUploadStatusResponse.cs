using Hypervisor.Core.Models;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// State of a chunked upload, with one entry a chunk.
/// </summary>
public class FileUploadStatusResponse
{
    public string? FileName { get; set; }

    public bool Success { get; set; }

    public FileUploadStatus FileUploadStatus { get; set; }

    public List<FileChunkUploadStatus> FileChunkUploadStatus { get; set; } = [];
}
