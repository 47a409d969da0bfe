namespace Hypervisor.UserCases.Infrastructure.Results;

/// <summary>
/// Reply without data: Code 0 is success, -1 an error told by Message.
/// </summary>
public class ResponseModelBase
{
    public int Code { get; set; }

    public string Message { get; set; }
}
