namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Lines read from a file, and whether more follow.
/// </summary>
public class FileContentDto
{
    public string Content { get; set; }

    public bool Has { get; set; }
}
