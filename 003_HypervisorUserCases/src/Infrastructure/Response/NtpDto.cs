namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Result of setting the time server, with the date read after it.
/// </summary>
public class NtpDto
{
    public bool IsSuccess { get; set; }

    public string Date { get; set; }
}
