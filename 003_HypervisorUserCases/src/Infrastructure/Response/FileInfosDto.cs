namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The entries of a folder.
/// </summary>
public class FileInfosDto
{
    public List<FileInfoDto> Entries { get; set; } = [];
}
