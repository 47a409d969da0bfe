namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One page of messages and the count of all that match.
/// </summary>
public class MesPageDto
{
    public List<MesDto> MesList { get; set; } = [];

    public int Total { get; set; }
}
