namespace Hypervisor.UserCases.Infrastructure.Results;

/// <summary>
/// Whether an operation succeeded.
/// </summary>
public class BoolResponseDto
{
    public bool IsSucceed { get; set; }
}
