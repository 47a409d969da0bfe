namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One folder entry; Size is formatted with its unit.
/// </summary>
public class FileInfoDto
{
    public string? Name { get; set; }

    public string? Type { get; set; }

    public string ModifiedTime { get; set; }

    public string? Permissions { get; set; }

    public string? Owner { get; set; }

    public string? Size { get; set; }
}
