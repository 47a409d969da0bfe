namespace Hypervisor.UserCases.Infrastructure.Results;

/// <summary>
/// Whether an operation succeeded.
/// </summary>
public class BooleanResponseDto
{
    public bool IsSucceed { get; set; }
}
