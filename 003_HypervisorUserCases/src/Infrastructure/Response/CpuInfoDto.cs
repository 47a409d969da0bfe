namespace Hypervisor.UserCases.Infrastructure.Response;

/// <summary>
/// CPU model, frequency, core count and the most real-time cores allowed.
/// </summary>
public class CpuInfoDto
{
    public int Count { get; set; }

    public string Frequency { get; set; }

    public string ModelName { get; set; }

    public int MaxRTCount { get; set; }
}
