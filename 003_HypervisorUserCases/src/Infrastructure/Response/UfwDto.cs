namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Whether the firewall call succeeded, and whether the firewall is on after it.
/// </summary>
public class UfwDto
{
    public bool Success { get; set; }

    public bool Status { get; set; }
}
