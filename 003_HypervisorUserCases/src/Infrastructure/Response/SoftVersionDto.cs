namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Versions of the software parts of the machine.
/// </summary>
public class SoftVersionDto
{
    public string OS { get; set; }

    public string HostName { get; set; }

    public string RTE { get; set; }

    public string ACP { get; set; }

    public string ADI { get; set; }

    public string AOI { get; set; }

    public string SF8010 { get; set; }
}
