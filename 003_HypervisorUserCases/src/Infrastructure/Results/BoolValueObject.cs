namespace Hypervisor.UserCases.Infrastructure.Results;

/// <summary>
/// Whether an operation succeeded.
/// </summary>
public class BoolValueObject
{
    public bool IsSucceed { get; set; }
}
