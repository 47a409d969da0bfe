namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The network cards of this machine.
/// </summary>
public class NetworkCardListDto
{
    public List<NetworkCardInfoDto> NetworkCardInfoDtos { get; set; } = [];
}
