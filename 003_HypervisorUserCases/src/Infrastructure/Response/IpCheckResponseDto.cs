namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Whether an address is in use, and by which card.
/// </summary>
public class IpCheckResponseDto
{
    public bool IsExists { get; set; }

    public string NetworkCardName { get; set; }
}
