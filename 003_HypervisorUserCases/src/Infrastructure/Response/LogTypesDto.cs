namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The kinds of system log.
/// </summary>
public class LogTypesDto
{
    public List<string> Types { get; set; } = [];
}
