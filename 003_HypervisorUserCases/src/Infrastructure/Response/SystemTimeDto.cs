namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// Time zone, date, and whether the clock follows a time server.
/// </summary>
public class SystemTimeDto
{
    public string? TimeZone { get; set; }

    public string Date { get; set; }

    public string? ServerPath { get; set; }

    public bool IsAuto { get; set; }
}
