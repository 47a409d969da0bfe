namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Host and desktop state of the two domains.
/// </summary>
public class DualDomainInfoResponseDto
{
    public string HostName { get; set; }

    public string HostType { get; set; }

    public string? SystemStartTime { get; set; }

    public bool DesktopStatus { get; set; }

    public bool DesktopEnable { get; set; }
}
