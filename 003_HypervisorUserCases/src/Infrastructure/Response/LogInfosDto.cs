namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The log files of one kind.
/// </summary>
public class LogInfosDto
{
    public List<LogInfo> Logs { get; set; } = [];
}
