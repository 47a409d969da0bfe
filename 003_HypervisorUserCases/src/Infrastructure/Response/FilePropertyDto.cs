using Hypervisor.Core.Models;

namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Properties of a file or folder; Size is formatted with its unit.
/// </summary>
public class FilePropertyDto
{
    public string? Path { get; set; }

    public FileType FileType { get; set; }

    public string Size { get; set; }

    public string? Owner { get; set; }

    public string? Group { get; set; }

    public string? Permissions { get; set; }

    public DateTime CreateTime { get; set; }

    public DateTime ModifiedTime { get; set; }

    public DateTime AccessedTime { get; set; }
}
