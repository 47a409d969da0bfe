namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One IPv4 address with its netmask.
/// </summary>
public class IpAddressDto
{
    public string Address { get; set; }

    public string Netmask { get; set; }
}
