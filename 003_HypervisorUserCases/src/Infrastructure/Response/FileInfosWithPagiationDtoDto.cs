namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One page of the entries of a folder.
/// </summary>
public class FileInfosWithPagiationDtoDto
{
    public int PageNumber { get; set; }

    public int PageSzie { get; set; }

    public long TotalCount { get; set; }

    public List<FileInfoDto> Entries { get; set; } = [];
}
