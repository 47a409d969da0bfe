namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// One network card in the card list.
/// </summary>
public class NetworkCardInfoDto
{
    public string Key { get; set; }

    public string Name { get; set; }

    public string DisplayName { get; set; }

    public string MacAddress { get; set; }

    public NetworkCardStatus Status { get; set; }

    public string? IpAddress { get; set; }
}
