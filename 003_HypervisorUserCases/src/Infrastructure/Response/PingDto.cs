namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Whether the ping setting was changed, and whether ping is answered after it.
/// </summary>
public class PingDto
{
    public bool Success { get; set; }

    public bool Status { get; set; }
}
