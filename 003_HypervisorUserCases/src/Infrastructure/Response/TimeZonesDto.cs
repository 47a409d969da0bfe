namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// The time zones that can be set.
/// </summary>
public class TimeZonesDto
{
    public List<string> TimeZoneList { get; set; } = [];
}
