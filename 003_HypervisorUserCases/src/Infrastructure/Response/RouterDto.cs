namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One route: network, netmask, gateway and priority.
/// </summary>
public class RouterDto
{
    public string Address { get; set; }

    public string NetMask { get; set; }

    public string GateWay { get; set; }

    public int Point { get; set; }
}
